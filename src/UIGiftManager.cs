/*
 * Drives a reward popup that shows one of four groups at a time: a prize box revealing a hero, a
 * single gift (coins, gold key or HP), a coin-and-key pair, or a coin refund for a hero already
 * owned. Each Set method fills in sprites and counts, activates the panel, switches to its group,
 * and replays the highlight and the gift sound. The prize path takes two steps: SetPrizeAnimation
 * stores the hero and the refund amount, and ShowPrize reveals them later. Other scripts reach the
 * popup through the static instance set in Awake, and Start hides the panel until the first call.
 */
#pragma warning disable 108

using UnityEngine;
using UnityEngine.UI;

public class UIGiftManager : MonoBehaviour
{
    public static UIGiftManager instance;

    [Header("Public Set")]
    [SerializeField]
    private GameObject backGroundObject;
    [SerializeField]
    private GameObject highlightObject;

    [Header("Prize Box Set")]
    [SerializeField]
    private GameObject prizeGroupObject;
    [SerializeField]
    private Image prizeBoxImage;
    [SerializeField]
    private Image prizeImage;
    [SerializeField]
    private Sprite normalPrizeBoxSprite;
    [SerializeField]
    private Sprite specialPrizeBoxSprite;
    [SerializeField]
    private Text prizeNameText;
    [SerializeField]
    private Image newImage;
    /// <summary>
    /// Stored by SetPrizeAnimation and read by ShowPrize to choose between showing newImage and
    /// paying the coin refund.
    /// </summary>
    private bool isNewPrize;
    /// <summary>
    /// Refund held between SetPrizeAnimation and ShowPrize; it is zeroed once paid out, so a
    /// repeated reveal credits nothing.
    /// </summary>
    private int failCoinCount;

    [Header("Gift Set")]
    [SerializeField]
    private GameObject giftGroupObject;
    [SerializeField]
    private Image giftImage;
    [SerializeField]
    private Sprite coinSprite;
    [SerializeField]
    private Color coinColor;
    [SerializeField]
    private Sprite goldKeySprite;
    [SerializeField]
    private Color goldKeyColor;
    [SerializeField]
    private Sprite hpSprite;
    [SerializeField]
    private Color hpColor;
    [SerializeField]
    private Text addGiftCountText;

    [Header("Fail Reward Set")]
    [SerializeField]
    private GameObject failRewardGroupObject;
    [SerializeField]
    private Image failRewardImage;
    [SerializeField]
    private Text failRewardCountText;

    [Header("Dual Gift Set")]
    [SerializeField]
    private GameObject dualGiftGroupObject;
    [SerializeField]
    private Image dualGiftImage1;
    [SerializeField]
    private Text dualGiftCountText1;
    [SerializeField]
    private Image dualGiftImage2;
    [SerializeField]
    private Text dualGiftCountText2;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // The popup starts hidden; SetPrizeAnimation and the gift methods activate it again.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// First step of a prize reveal: copies the hero's current sprite, tint and class label, picks
    /// the normal or special box, and shows only the closed box with its contents hidden; nothing
    /// is granted until ShowPrize runs.
    /// </summary>
    public void SetPrizeAnimation(bool isSpecialBox, Player _player, bool _isNew, int _failCoinCount = 0)
    {
        SetHighlight(false);
        HidePrize();
        isNewPrize = _isNew;
        failCoinCount = _failCoinCount;
        prizeImage.sprite = _player.GetSpriteRenderer().sprite;
        prizeImage.color = _player.GetSpriteRenderer().color;
        prizeNameText.text = _player.GetHeroClassColorIcon();
        if (isSpecialBox)
        {
            prizeBoxImage.sprite = specialPrizeBoxSprite;
        }
        else
        {
            prizeBoxImage.sprite = normalPrizeBoxSprite;
        }
        // The panel is activated first, then exactly one group is left on; the gift, dual and
        // refund groups are forced off so leftovers from an earlier popup don't show.
        gameObject.SetActive(true);
        prizeGroupObject.SetActive(true);
        giftGroupObject.SetActive(false);
        dualGiftGroupObject.SetActive(false);
        failRewardGroupObject.SetActive(false);
    }

    private void HidePrize()
    {
        prizeImage.gameObject.SetActive(false);
        prizeNameText.gameObject.SetActive(false);
        newImage.gameObject.SetActive(false);
        failRewardGroupObject.SetActive(false);
    }

    /// <summary>
    /// Second step of the prize reveal. Example: after SetPrizeAnimation(false, p, false, 50),
    /// ShowPrize() shows +50 and adds 50 coins; a second ShowPrize() finds failCoinCount reset to 0
    /// and shows the refund group empty.
    /// </summary>
    public void ShowPrize()
    {
        SetHighlight(true);
        prizeImage.gameObject.SetActive(true);
        prizeNameText.gameObject.SetActive(true);
        newImage.gameObject.SetActive(isNewPrize);
        SoundManager.instance.PlayUiOpenGift();
        if (!isNewPrize)
        {
            //이미 가진케릭터 는 코인으로 대체
            SetFailRewardCoinAnimation(failCoinCount);
        }
    }

    /// <summary>
    /// Both counts positive use the dual layout; otherwise the single positive count is shown, and
    /// if neither is above zero nothing opens. Example: (0, 3) shows the gold key with +3.
    /// </summary>
    public void SetGiftAnimation(int _coinCount = 0, int _keyCount = 0)
    {
        if(_coinCount > 0 && _keyCount > 0)
        {
            SetDualGiftAnimation(_coinCount, _keyCount);
        }
        else if(_coinCount > 0)
        {
            SetGiftCoinAnimation(_coinCount);
        }
        else if(_keyCount > 0)
        {
            SetGiftGoldKeyAnimation(_keyCount);
        }
    }

    /// <summary>
    /// Only displays the coins as "+N" in the single gift group; it does not add them to the
    /// player's total.
    /// </summary>
    public void SetGiftCoinAnimation(int _coinCount = 1)
    {
        // The highlight goes off here and back on after the group switch, so the highlight object
        // is activated afresh for each gift.
        SetHighlight(false);
        giftImage.sprite = coinSprite;
        giftImage.color = coinColor;
        addGiftCountText.text = "+" + _coinCount.ToString();
        gameObject.SetActive(true);
        prizeGroupObject.SetActive(false);
        giftGroupObject.SetActive(true);
        dualGiftGroupObject.SetActive(false);
        failRewardGroupObject.SetActive(false);
        SetHighlight(true);
        SoundManager.instance.PlayUiOpenGift();
    }

    public void SetGiftGoldKeyAnimation(int _keyCount = 1)
    {
        SetHighlight(false);
        giftImage.sprite = goldKeySprite;
        giftImage.color = goldKeyColor;
        addGiftCountText.text = "+" + _keyCount.ToString();
        gameObject.SetActive(true);
        prizeGroupObject.SetActive(false);
        giftGroupObject.SetActive(true);
        dualGiftGroupObject.SetActive(false);
        failRewardGroupObject.SetActive(false);
        SetHighlight(true);
        SoundManager.instance.PlayUiOpenGift();
    }

    /// <summary>
    /// Same layout as the coin gift, using the HP sprite, and the label is always +1.
    /// </summary>
    public void SetAddHpAnimation()
    {
        SetHighlight(false);
        giftImage.sprite = hpSprite;
        giftImage.color = hpColor;
        addGiftCountText.text = "+1";
        gameObject.SetActive(true);
        prizeGroupObject.SetActive(false);
        giftGroupObject.SetActive(true);
        dualGiftGroupObject.SetActive(false);
        failRewardGroupObject.SetActive(false);
        SetHighlight(true);
        SoundManager.instance.PlayUiOpenGift();
    }

    /// <summary>
    /// Coin goes in the first slot and the gold key in the second, each with its own +N label.
    /// </summary>
    public void SetDualGiftAnimation(int _coinCount = 1, int _keyCount = 1)
    {
        SetHighlight(false);
        dualGiftImage1.sprite = coinSprite;
        dualGiftImage1.color = coinColor;
        dualGiftImage2.sprite = goldKeySprite;
        dualGiftImage2.color = goldKeyColor;
        dualGiftCountText1.text = "+" + _coinCount.ToString();
        dualGiftCountText2.text = "+" + _keyCount.ToString();
        gameObject.SetActive(true);
        prizeGroupObject.SetActive(false);
        giftGroupObject.SetActive(false);
        dualGiftGroupObject.SetActive(true);
        failRewardGroupObject.SetActive(false);
        SetHighlight(true);
        SoundManager.instance.PlayUiOpenGift();
    }

    public void SetHighlight(bool _isShow = true)
    {
        highlightObject.SetActive(_isShow);
    }

    /// <summary>
    /// The dual and refund groups keep their state but are hidden with the inactive panel, and the
    /// next Set call resets them.
    /// </summary>
    public void CloseSelf()
    {
        SetHighlight(false);
        prizeGroupObject.SetActive(false);
        giftGroupObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A positive count shows +N and credits those coins through DataManager.AddCoin; zero or less
    /// keeps the group active with its image and text disabled. failCoinCount is cleared in both
    /// cases, so the refund stored by SetPrizeAnimation is paid at most once.
    /// </summary>
    public void SetFailRewardCoinAnimation(int _coinCount = 0)
    {
        if(_coinCount > 0)
        {
            failRewardImage.enabled = true;
            failRewardImage.sprite = coinSprite;
            failRewardImage.color = coinColor;
            failRewardCountText.enabled = true;
            failRewardCountText.text = "+" + _coinCount.ToString();
            failRewardGroupObject.SetActive(true);
            //코인 충전
            DataManager.instance.AddCoin(_coinCount);
        }
        else
        {
            failRewardImage.enabled = false;
            failRewardCountText.enabled = false;
            failRewardGroupObject.SetActive(true);
        }

        failCoinCount = 0;
    }
}
