using UnityEngine;
using Assets.Scripts;

public class SkillTimeChanger : MonoBehaviour
{
    public static SkillTimeChanger instance;

    [Header("Init Set")]
    [SerializeField] private Team team = Team.Player;
    [SerializeField] private bool isLandingParentPosition = true;   // 부모의 포지션에 착지할지 여부
    [SerializeField] private float changeLifeTime = 0.5f;   // 전환 시간
    [SerializeField] private bool isTrapMode;   // 트랩일 경우는 부모 미 포지션 착지 후 리턴 시킬 수가 없기 떄문에 제거 시킨다
    private Transform parentT;  // 부모 정보

    [SerializeField, Range(0, 10)] private float liveTime = 4f;   // 기본 생존 시간
    // 초기화
    private void Awake()
    {
        parentT = transform.parent;  // 부모 정보를 obj 비활성화시켜서 리턴시키기 위해 저장
    }

    private void Start()
    {
        gameObject.SetActive(false);  // 첫 오브젝트일 때는 꺼줌
    }

    void OnEnable()
    {
        SetInit();  // 초기화 함수 실행
    }

    void OnDisable()
    {
        CancelInvoke();
        if (team == Team.Player)
        {
            TimeManager.instance.SetEnemyLifeTime(1f, 0f);
        }
        else
        {
            TimeManager.instance.SetPlayerLifeTime(1f, 0f);
        }
    }

    /// <summary>
    /// 초기화 설정
    /// </summary>
    private void SetInit()
    {
        if (isTrapMode)
        {   // 트랩 모드일 경우 트랩 부분 부모 지우기
            transform.parent = parentT.parent;
            if (isLandingParentPosition)
            {  // 착지 셋팅일경우 자신의 부모에 맞춰 설정
                transform.position = parentT.position;
            }
            else
            {  // 그게 아닐 경우는 스폰 1개로 한정될떄 부득이하게 중심잡아서 입력하도록 조정
                transform.position = Vector2.zero;
            }
            transform.rotation = Quaternion.identity;  // 회전 값은 0 처리
        }

        if (team == Team.Player)
        {
            TimeManager.instance.SetEnemyLifeTime(changeLifeTime, liveTime);
        }
        else
        {
            TimeManager.instance.SetPlayerLifeTime(changeLifeTime, liveTime);
        }
        CancelInvoke();
        Invoke("DestroySelf", liveTime);
    }

    /// <summary>
    /// 스킬을 스스로 파괴 처리
    /// </summary>
    private void DestroySelf()
    {
        if (parentT != null)
        {  // 본래 스킬로 사용하는경우
            transform.parent = parentT;   // 첫 부모 설정으로 리턴
            transform.localPosition = Vector3.zero;   // 로컬 포지션 초기화
            gameObject.SetActive(false);   // 비활성화
        }
        else
        {   // 트랩모드인경우
            Destroy(gameObject);
        }
    }
}
