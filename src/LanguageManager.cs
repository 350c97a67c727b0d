/*
 * Holds every piece of on-screen text as a public static string array with one entry per supported
 * language, and returns the entry for the current language. Callers pass a field's name to
 * GetLanguage, which finds that array by reflection and indexes it with the current Language
 * value. The chosen language is saved in ObscuredPrefs under "langIdxNum". Start reloads it, and
 * ChangeLanguage writes it back. Both raise GameEventManager.TriggerLanguageChange so listeners
 * can fetch their text again through GetLanguage.
 */
using UnityEngine;
using Assets.Scripts;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Runs as a scene component because Awake and Start only run on a MonoBehaviour attached to an
/// active object. Other code reaches it through the static instance rather than a direct reference.
/// </summary>
public class LanguageManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it is only usable once this component has awoken. If several copies exist
    /// in a scene, the last one to run Awake is the one stored here.
    /// </summary>
    public static LanguageManager instance;
    /// <summary>
    /// Unity serializes this public field, so a value set in the inspector replaces English as the
    /// starting language. A saved preference read in Start then overrides both. Its integer value
    /// is used directly as the index into every text array below.
    /// </summary>
    public Language language = Language.English;

    /// <summary>
    /// A static flag shared by all code in the process. Nothing in this class reads or writes it.
    /// </summary>
    public static bool isReady = false;

    /// <summary>
    /// Each array lists Korean, English, Chinese and Japanese text in that order. The numeric
    /// values of Language must follow the same order, because GetLanguage uses the enum's integer
    /// as the array index. A new language needs a fourth-position-style entry appended to every
    /// array in the matching slot. Otherwise a lookup in that language reads past the end of the
    /// array.
    /// </summary>
    public static string[] title = new string[] { "디페노이드", "DEFENOID", "DEFENOID" , "ディペノイド"};
    public static string[] tran0001 = new string[] { "연습 종료하기", "Finish Training", "结束练习" , "練習終了"};

    /// <summary>
    /// Main-screen text for extra lives, character selection, training and starting a game. The
    /// "\n" sequences in these strings are literal line breaks shown in the UI label.
    /// </summary>
    public static string[] main0001 = new string[] { "생명 추가 (동영상 광고)", "Add life (Video Ad)", "增加生命 (视频广告)", "HP追加 (動画広告)" };
    public static string[] main0002 = new string[] { "생명 추가 (100코인 사용)", "Add life (Use 100 coins)", "增加生命 (使用100金币)", "HP追加 (コイン100個使用)" };
    public static string[] main0003 = new string[] { "캐릭터를 선택하세요", "Select character", "选择角色" , "キャラクターを選択してください"};
    public static string[] main0004 = new string[] { "연습\n경기장", "Training\nArea", "训练场", "練習\n競技場" };
    public static string[] main0005 = new string[] { "게임 시작", "START", "游戏开始", "スタート"  };

    public static string[] main0006 = new string[] { "선택", "SELECT", "选择", "セレクト" };
    public static string[] main0007 = new string[] { "준비", "READY", "准备", "準備" };


    /// <summary>
    /// Menu labels for boxes, gifts, the store, purchase restore, options, rankings and quitting.
    /// The star ranges in the character entries must read the same in every language slot, since
    /// only the surrounding words are translated.
    /// </summary>
    public static string[] menu0000 = new string[] { "열기", "Open", "打開", "開く" };
    public static string[] menu0001 = new string[] { "캐릭터 상자 / 무료 선물", "Character Box / Free Gift", "角色箱 / 免费礼物", "キャラ・ボックス / 無料ギフト" };
    public static string[] menu0002 = new string[] { "캐릭터 (★~★★)", "Character (★~★★)", "人物 (★~★★)", "キャラクター (★~★★)" };
    public static string[] menu0003 = new string[] { "캐릭터 (★★~★★★)", "Character (★★~★★★)", "人物 (★★~★★★)", "キャラクター (★★~★★★)" };
    public static string[] menu0004 = new string[] { "무료 선물 (광고)", "Free Gift (Video Ad)", "免費贈品 (视频广告)", "無料ギフト (動画広告)" };
    public static string[] menu0005 = new string[] { "무료 선물", "Free Gift", "免費贈品", "無料ギフト" };
    public static string[] menu0006 = new string[] { "상점", "Store", "商店", "店"};
    public static string[] menu0007 = new string[] { "구매내역\n복구", "Restore\nPurchase", "复原购买记录", "購入履歴復旧"  };
    public static string[] menu0008 = new string[] { "광고 제거", "Remove Ads", "去除广告" , "広告除去"};
    public static string[] menu0009 = new string[] { "게임 옵션", "Options", "游戏选项", "オプション" };
    public static string[] menu0010 = new string[] { "이동 속도", "Move Speed", "移动速度", "移動速度" };
    public static string[] menu0011 = new string[] { "랭킹 / 업적", "Rankings / Achievements", "排名 / 成就" , "ランキング / 業績"};
    public static string[] menu0012 = new string[] { "제작사 (BLUEFERN STUDIO)", "Producer (BLUEFERN STUDIO)", "制作商 (BLUEFERN STUDIO)"  , "制作元 (BLUEFERN STUDIO)"};
    public static string[] menu0013 = new string[] { "게임 종료", "Quit Game", "游戏结束", "ゲーム終了" };
    public static string[] menu0014 = new string[] { "입력", "Input", "輸入", "入力" };

    /// <summary>
    /// Difficulty-screen labels, including the five round names EASY through INFERNO. The unlock
    /// messages further down name the last four of these rounds in the same order.
    /// </summary>
    public static string[] diff0001 = new string[] { "위험 요소", "Hazards", "危险因素", "リスク" };
    public static string[] diff0002 = new string[] { "총알", "Bullet", "子弹", "銃弾" };
    public static string[] diff0003 = new string[] { "적", "Enemy", "敌人", "敵" };
    public static string[] diff0004 = new string[] { "보스", "Boss", "终极怪物", "ボス" };
    /// <summary>
    /// This single initializer spans two lines, so the Korean entry sits on the first line and the
    /// other three on the next. It still counts as four slots in the usual language order.
    /// </summary>
    public static string[] diff0005 = new string[] { "각 난이도는 5대보스를 모두 처치하면\n다음 난이도가 잠금해제 됩니다\n(잠금해제 시 난이도별 보상이 있습니다)" ,
        "Defeat all 5 Bosses to\nunlock the next round\n(Unlock a round and get the round reward)", "打败每阶段的5大终极怪物,\n可开锁下一个阶段。\n(开锁成功将得到每阶段相应的礼物。)" , "各難易度は、5大ボスをすべて討伐すると、\n次の難易度が開放されます\n(開放すると、難易度ごとに報酬がもらえます)"};
    public static string[] diff0006 = new string[] { "쉬움", "EASY", "简单", "簡単" };
    public static string[] diff0007 = new string[] { "보통", "NORMAL", "普通", "普通" };
    public static string[] diff0008 = new string[] { "어려움", "HARD", "困难", "苦難" };
    public static string[] diff0009 = new string[] { "지옥", "HELL", "地狱", "地獄" };
    public static string[] diff0010 = new string[] { "불지옥", "INFERNO", "火焰地狱", "炎地獄" };
    public static string[] diff0011 = new string[] { "최고 점수", "Best Score", "最高得分", "ベストスコア" };
    public static string[] diff0012 = new string[] { "게임 난이도를 선택하세요", "Select game round", "请选择难度", "ゲームの難易度を選択してください" };


    /// <summary>
    /// Tutorial and guide sequence text, from choosing a language through the 1000-coin reward and
    /// the first menu visit. The coin amounts appear inside the strings themselves, so changing a
    /// reward value in code also requires editing every language slot here.
    /// </summary>
    public static string[] guide0000 = new string[] { "언어를 선택하세요", "Select your language", "选择你的语言", "あなたの言語を選択してください"  };
    public static string[] guide0001 = new string[] { "연습게임에서는 캐릭터가 죽더라도 곧 부활합니다\n이곳에서 획득하는 코인이나 열쇠는 게임에서 사용하실 수 없습니다", "In a practice game, even if a character dies, he will be resurrected quickly.\nThe coins and keys obtained here can not be used in the game.", "在实践中，游戏很快就会复活，即使人物被杀死\n投币或在这里获得的密钥无法在游戏中使用" , "練習ゲームでキャラクターが死んでもすぐに復活するだろう。\nここで獲得したコインや鍵は、ゲームで使用することはできません。"};
    public static string[] guide0002 = new string[] { "안녕하세요", "Hello", "你好，", "初めまして、" };
    public static string[] guide0003 = new string[] { "디페노이드에 오신것을 환영합니다", "Welcome to DEFENOID", "欢迎来到 DEFENOID", "デフェノイドへようこそ"  };
    public static string[] guide0004 = new string[] { "디페노이드는\n적들의 총알을\n피하고 막고 공격하여 \n최대한 많은 적을 처치하면 되는\n단순한 게임입니다", "In DEFENOID\ndodge, block, counter enemy bullets\nand defeat as many enemies as you can\nSimple as that", "在DEFENOID，\n需要边避开敌人的子弹，\n边攻击敌人，\n打败的敌人数越多越好。", "デフェノイドは、\n敵の銃弾を\n回避、防御、攻撃して\nなるべく多くの敵を討伐する\n簡単なゲームです" };
    public static string[] guide0005 = new string[] { "참 쉽죠?", "That easy :)", "是不是很简单呢？", "とても簡単ですよね？" };
    public static string[] guide0006 = new string[] { "연습경기를\n한 번 해보도록 하겠습니다", "Let's give it a try", "现在就开始练习吧", "練習として\nプレイしましょう"  };
    public static string[] guide0007 = new string[] { "연습 경기장에서 게임방법을 확인하고\n캐릭터를 미리 플레이 해보세요", "In Training, check how to play\nTry playing a character" , "在训练场，可以体验游戏方式，\n提前试玩角色。", "練習競技場で遊び方を確認し、\nキャラクターでプレイしてみましょう"};
    public static string[] guide0008 = new string[] { "튜토리얼 완료 보상\n1000코인을 지급해드렸습니다", "Well done with training\nJust gave you 1000 coins", "恭喜完成新手训练，\n已得到1000金币作为奖励" , "チュートリアル完了報酬\nコイン1000個を支給しました"};
    public static string[] guide0009 = new string[] { "메뉴버튼을 눌러보세요", "Click the [MENU] button", "按一下菜单", "メニューボタンを押してください" };
    public static string[] guide0010 = new string[] { "1000코인을 사용하여\n★ 또는 ★★ 등급 캐릭터를 모을 수 있습니다", "You can use 1000 coin\nto collect ★ or ★★ grade characters", "用1000金币可收集\n★或者★★ 等级的角色" , "コイン1000個を消費して、\n★または★★グレードのキャラクターを集めることができます"};
    public static string[] guide0011 = new string[] { "이제 게임을 시작하러 가볼까요?\n\n적들을 처치하고\n더 많은 코인과 황금열쇠를 획득하여\n다양한 캐릭터를 모아보세요", "Now shall we go play the game?\n\nDefeat enemies\nget more coins and gold keys to\ncollect many more characters", "那现在就开始游戏吧！\n快打败敌人，\n收集更多的金币和黄金钥匙来得到\n多种角色吧！", "では、ゲームをプレイしてみましょうか？\n\n敵を討伐し、\nより多くのコインとゴールドキーを獲得して\n様々なキャラクターを集めてください"};
    public static string[] guide0012 = new string[] { "다음", "Next", "下一个", "次"};

    /// <summary>
    /// Prompts shown when the player may revive: give up, pay 100 coins, or watch a video ad.
    /// </summary>
    public static string[] cont0001 = new string[] { "부활 하시겠습니까?", "Will you be resurrected?", "你想复活？", "復活しますか？"};
    public static string[] cont0002 = new string[] { "아니오", "Give up", "不", "いいえ"};
    public static string[] cont0003 = new string[] { "100코인 사용하여 부활", "Revive with 100 coins","消耗100金币可以复活", "コイン100個を消費して復活"};
    public static string[] cont0004 = new string[] { "동영상 광고보고 부활", "Revive after video ad", "收看视频广告可以复活", "動画の広告を視聴して復活"};

    /// <summary>
    /// Game-over screen labels for score display, returning to the main screen and the ad reward
    /// button.
    /// </summary>
    public static string[] over0001 = new string[] { "게임 오버" , "Game Over", "游戏结束", "ゲームオーバー"};
    public static string[] over0002 = new string[] { "광고 시청\n추가 보상" , "Watch ad\nMore Rewards", "收看广告\n更多奖励", "広告視聴\n追加報酬"};
    public static string[] over0003 = new string[] { "메인으로" , "Back to\nMain Screen", "回到主页面", "メインへ"};
    public static string[] over0004 = new string[] { "최고 점수" , "Top Score", "最高分", "最高スコア"};
    public static string[] over0005 = new string[] { "새로운\n최고 점수", "NEW\nRECORD", "新纪录", "新記録"};
    public static string[] over0006 = new string[] { "내 점수" , "MY\nSCORE", "你的分数", "私スコア"};

    /// <summary>
    /// Popup messages for round unlocks, rewards, ad failures, shortages of coins or keys,
    /// purchases, quit confirmations and training hints. The last two entries in this group are
    /// generic Ok and Cancel button labels.
    /// </summary>
    public static string[] pop0001 = new string[] { "보통 난이도 잠금해제", "NORMAL round unlocked!", "普通难度已被解锁", "普通難易度の開放" };
    public static string[] pop0002 = new string[] { "어려움 난이도 잠금해제", "HARD round unlocked!", "困难难度已被解锁" , "苦難難易度の開放" };
    public static string[] pop0003 = new string[] { "지옥 난이도 잠금해제", "HELL round unlocked!", "地狱难度已被解锁", "地獄難易度の開放"};
    public static string[] pop0004 = new string[] { "불지옥 난이도 잠금해제", "INFERNO round unlocked!", "火焰地狱难度已被解锁" , "炎地獄難易度の開放"};
    public static string[] pop0005 = new string[] { "새로운 캐릭터 획득", "Got a new character!", "获得新角色", "新しいキャラクターを獲得"};
    public static string[] pop0006 = new string[] { "튜토리얼 완료 보상", "Tutorial complete reward", "新手指南完成奖励", "チュートリアル完了報酬"};
    public static string[] pop0007 = new string[] { "동영상 광고가 준비되지 않았습니다", "Video ad is not ready yet", "未准备视频广告", "動画の広告が準備されておりません" };
    public static string[] pop0008 = new string[] { "광고를 끝까지 시청하지 않았습니다", "Video ad didn't play to the end", "未完整收看视频广告", "広告を最後まで視聴していません"};
    public static string[] pop0009 = new string[] { "광고보기 실패", "Watch ad failed", "收看视频广告失败", "広告視聴失敗" };
    public static string[] pop0010 = new string[] { "코인이 부족합니다", "Not enough coin", "金币不足", "コインが足りません"};
    public static string[] pop0011 = new string[] { "황금열쇠가 부족합니다", "Not enough gold key", "黄金钥匙不足", "ゴールドキーが足りません"};
    public static string[] pop0012 = new string[] { "이미 추가생명을 가지고 있습니다", "You already have added life", "已拥有额外生命", "すでに追加HPを持っています"};
    public static string[] pop0013 = new string[] { "추가보상 기회가 없습니다", "No additional reward opportunity", "没有额外奖品的机会" , "追加報酬のチャンスがありません"};
    public static string[] pop0014 = new string[] { "게임을 종료하시겠습니까?", "Quit the game?", "确定要结束游戏？" , "ゲームを終了しますか?"};
    public static string[] pop0015 = new string[] { "연습경기를 종료하시겠습니까?", "Finish training?", "确定要结束练习？", "練習を終了しますか？"};
    public static string[] pop0016 = new string[] { "새로운 버전이 업데이트 되었는지 확인하러 가볼까요? ^^", "Let me check if there is any new update? :D", "去看看是否有最新版本更新？ ^^", "新しいバージョンのアップデート状況を確認しましょうか？ ^^" };
    public static string[] pop0017 = new string[] { "연습경기장에 오신것을 환영합니다", "Welcome to Training Area!", "欢迎来到训练场！", "練習競技場へようこそ"};
    public static string[] pop0018 = new string[] { "여기서는 게임방법을 배우고\n선택하신 캐릭터의 스킬을 확인 할 수 있습니다", "You can learn how to play\nand check out character skills", "在这里，可以学到游戏方式，\n提前体验所选角色的技能" , "ここでは、遊び方を学んで選択し\nたキャラクターのスキルを確認することができます" };
    public static string[] pop0019 = new string[] { "모든 총알은 방어막으로 막을 수 있고\n튕겨내 적을 공격 할 수 있습니다", "Block all bullets with your shield\nbounce off to attack enemies" , "防御罩可挡住所有子弹并弹出攻击敌人", "すべての銃弾は、シールドで止められるし\n跳ね飛ばして敵を攻撃することができます" };
    public static string[] pop0020 = new string[] { "화면을 터치하고 손가락을 움직여서\n캐릭터를 조종해보세요", "Touch the screen and move your fingertip\nto control the character", "试一下触碰画面并移动手指来操纵角色吧", "画面をタッチし、指を動かして\nキャラクターを操りましょう" };
    public static string[] pop0021 = new string[] { "총알은 방어막으로 막거나 피하세요", "Block or dodge bullets", "请避开子弹或者用防御罩挡住", "銃弾は、シールドで止めるか回避してください"};
    public static string[] pop0022 = new string[] { "레이저는 방어막으로 막을 수 없습니다\n피하세요", "Shield can't block lasers\nDodge!", "激光是无法用防御罩挡住的哦", "レーザーは、シールドで止められません\n回避してください"};
    public static string[] pop0023 = new string[] { "적과 닿으면 체력이 감소합니다\n피하면서 공격하세요", "Touching enemy hurts stamina\nDodge and attack", "与敌人接触时体力将下降。\n需要边避开子弹边攻击。" , "敵と触れたら、HPが減少します\n回避しながら攻撃してください"};
    public static string[] pop0024 = new string[] { "보스가 나타났습니다\n처치 후 보상을 획득하세요~", "The Boss is here\nDefeat to get rewards!", "终极怪物出现了！\n快打败怪物获得奖励吧~", "ボスの登場です\n討伐してから報酬を手に入れましょう！"};
    public static string[] pop0025 = new string[] { "보스처치 시 코인과 낮은 확률로\n황금열쇠를 획득가능합니다", "Defeat the Boss to get coins \nand on rare occassions gold keys", "成功打败终极怪物，将会获得金币，\n并低概率获得黄金钥匙。" , "ボス討伐時、コインと低い確率で\nゴールドキーを獲得することができます"};
    public static string[] pop0026 = new string[] { "게임난이도가 높을 수록\n황금열쇠가 나올 확률이 높아집니다", "Higher the round is, \nhigher the gold key chance is.", "游戏难度越高，\n黄金钥匙的获得概率就越高。" , "ゲームの難易度が高いほど\nゴールドキーが出る確率が上がります"};
    public static string[] pop0027 = new string[] { "[연습 종료하기]를 눌러 \n메인화면으로 이동하세요" , "Click [Finish Training]\nto go back to the main screen" , "按 [ 结束练习 ] 移动到主页面。" , "[ 練習終了 ] ボタンを押して\nメイン画面へ移動しましょう"};
    public static string[] pop0028 = new string[] { "스테이지 밖을 벗어나면 체력이 감소합니다\n안에서 싸우세요", "Moving out of bounds hurts stamina\nStay inside", "离开游戏场范围，体力会降低。\n请在场内战斗", "ステージ外に離れると、HPが減少します\nステージ内で戦ってください"};
    public static string[] pop0029 = new string[] { "이미 구입한 제품입니다", "You already purchased this.", "该物品已购买过。" , "すでに購入した製品です"};
    public static string[] pop0030 = new string[] { "구매실패 : 알 수 없는 상품코드", "Purchase failed: unknown item code", "购买失败：无法识别的物品编号", "購入失敗：不明な商品コード"};
    public static string[] pop0031 = new string[] { "구매내역 복구 성공", "Restore Purchase Success", "复原购买记录 O", "購入履歴復旧 O" };
    public static string[] pop0032 = new string[] { "구매내역 복구 실패", "Restore Purchase Fail", "复原购买记录 X", "購入履歴復旧 X"};
    public static string[] pop0033 = new string[] { "난이도 클리어", "Difficulty clear", "难度清除", "難易度クリア"};
    public static string[] pop0034 = new string[] { "랭킹기록을 위해 게임을 계속 진행합니다", "Continue playing the game for the ranking", "继续游戏的排名记录", "ランキングの記録のためのゲームを続行します" };
    public static string[] pop0035 = new string[] { "승인", "Ok", "好", "はい" };
    public static string[] pop0036 = new string[] { "취소", "Cancel" , "取消", "キャンセル"};

    /// <summary>
    /// Label for a gift result when the character is already owned.
    /// </summary>
    public static string[] gift0001 = new string[] { "이미 보유한 캐릭터", "Characters already possessed", "人物已经拥有" , "既に所有している文字"};

    /// <summary>
    /// Coupon-code entry screen text: a prompt, a confirm button, two error messages and a
    /// verification title.
    /// </summary>
    public static string[] coupon0000 = new string[] { "코드를 입력하세요", "Please enter the code" , "請輸入代碼", "コードを入力してください"};
    public static string[] coupon0001 = new string[] { "확인", "Confirm", "確認", "確認"};
    public static string[] coupon0002 = new string[] { "잘못된 코드", "Invalid code", "無效的代碼", "無効なコード"};
    public static string[] coupon0003 = new string[] { "이미 사용 된 코드", "Already used code", "已經使用的代碼", "すでに使用されているコード"};
    public static string[] coupon0004 = new string[] { "코드 확인", "Code verification", "代碼驗證", "コード検証"};

    /// <summary>
    /// Mission screen labels for the next mission and the score.
    /// </summary>
    public static string[] mission0000 = new string[] { "다음 퀘스트", "Next Mission", "下一個任務" , "次のミッション"};
    public static string[] mission0001 = new string[] { "점수", "Score", "得分" , "得点"};


	/// <summary>
	/// Awake runs before any Start in the scene. Other components can therefore use instance from
	/// their own Start, though they cannot rely on it from their Awake.
	/// </summary>
	void Awake () 
    {
        instance = this;
	}
	
	/// <summary>
	/// When no "langIdxNum" key has been saved yet, the language keeps its serialized value and no
	/// change event is raised. Listeners must then show their initial text on their own. When a key
	/// exists, its stored integer is cast straight to Language and the event lets already-built UI
	/// refresh.
	/// </summary>
	void Start () 
    {
        if (ObscuredPrefs.HasKey("langIdxNum"))
        {
            language = (Language)ObscuredPrefs.GetInt("langIdxNum");
            GameEventManager.TriggerLanguageChange();
        }
	}

    /// <summary>
    /// Returns the same integer that GetLanguage uses as an array index. For example, with the
    /// arrays ordered Korean, English, Chinese, Japanese, a Japanese selection would give the
    /// position of the fourth slot.
    /// </summary>
    public int GetLanguageIndexNum()
    {
        return (int)language;
    }

    /// <summary>
    /// Type.GetField(string) searches public fields, both static and instance, and GetValue ignores
    /// the target object for static fields. So passing "menu0006" with the language at the English
    /// slot returns "Store". The `as string[]` cast turns any field that is not a string array into
    /// null, which yields an empty string. This happens for names such as "language" or "isReady",
    /// because they are an enum and a bool.
    /// </summary>
    public string GetLanguage(string _languageCode)
    {
        var codeArray = this.GetType().GetField(_languageCode).GetValue(this) as string[];

        if(codeArray != null)
            return codeArray[(int)language];

        return string.Empty;
    }

    /// <summary>
    /// Does nothing when the requested index equals the current one, so repeated taps on the same
    /// language neither raise the event nor rewrite the preference. The field is updated before the
    /// event fires, so listeners that call GetLanguage during the event already see the new text.
    /// The preference is saved after listeners run, under the same key that Start reads on the next
    /// launch.
    /// </summary>
    public void ChangeLanguage(int _languageIndexNum)
    {
        if((int)language != _languageIndexNum)
        {
            language = (Language)_languageIndexNum;
            GameEventManager.TriggerLanguageChange();
            ObscuredPrefs.SetInt("langIdxNum", _languageIndexNum);
        }
    }    
}
