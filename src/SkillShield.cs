using UnityEngine;
using Assets.Scripts;

public class SkillShield : MonoBehaviour
{
    public static SkillShield instance;

    [Header("Init Setting")]
    [SerializeField] private bool isProjectile;  // 발사체 타입 여부 (프리팹 공유시 사용)
    [SerializeField] private bool isPlayerGhostModeWhenDestroy;  // Player가 부서질경우 고스트모드 여부

    [SerializeField] private Player player;   // 플레이어 정보                              
    [SerializeField] private Transform aim;   // 조준방향 정보

    [SerializeField] private GameObject destroyActiveObject;   // 스킬 쉴드가 파괴될때 표시할 오브젝트
    [SerializeField, Range(1,10)] private int defaultGuardCount = 1;  // 쉴드가 막을수 있는 양 
    [SerializeField] private GameObject[] guardCountObjs = new GameObject[0];  // 남아있는 비율 표시 오브젝트들

    [SerializeField] private float throwinsideUnitCircleWidth = 4.0f;  // 쉴드가 날라갈떄 안쪽 단위원내 점을 랜덤 지정할때 쓰는 단위원의 지름값

    private PlayerTeam playerTeam;  // 적용될 플레이어 팀

    [Header("LiveTime Mode")]
    [SerializeField] private bool isLiveTimeMode; // 생존시간 모드 여부 (비어있는 쉴드 때문에)
    [SerializeField, Range(0, 5)] private float defaultLiveTime = 4f;   // 기본 생존 시간 
    private float liveTimer;   // 생존 시간 확인용 타이머
    [SerializeField, Range(0, 10)] private int defaultPower;  // 생존 시간 모드에서 시전자에게 주는 데미지양 
    private int power;  // 생존 시간모드에서 시전자에게 주는 데미지양 적용값

    [Header("Not LiveTime Mode")]
    [SerializeField, Range(0, 10)] private float defaultSpeed = 3.0f;   // 이동 속도

    [Header("Sprite & Collider Set")]
    [SerializeField] private Color guardColor = Color.blue;  // 막았을떄 색
    [SerializeField] private Color demageColor = Color.red;  // 데미지 먹을떄 색
    [SerializeField] SpriteRenderer mySpriteRenderer;  // 스프라이트 렌더러 정보
    [SerializeField] Collider2D myCollider;  // 컬라이더 정보
    private int guardCount;  // 막을수 있는 양
    private float speed;  // 적용될 이동속도
    private Transform parentT;  // 부모 정보
    private Vector2 destroyPosition;  // 파괴되는 위치값

    private Vector2 startPos;  // 던져질때 사용할 시작시의 좌표
    private Vector2 endPos;    // 던져질때 사용할 목표좌표


    private void Awake()
    {
        instance = this;  // 인스턴스로 지정
        parentT = transform.parent;  // 부모 정보를 obj 비활성화시켜서 리턴시키기 위해 저장
    }

    private void Start()
    {
        gameObject.SetActive(false);  // 첫 오브젝트일 때는 꺼줌
    }

    private void Update()
    {
        if (isLiveTimeMode && liveTimer < Time.time)
        {  // 생존시간 모드이고 생존시간 타이머를 오버했을 경우
            DestroySelf();   // 제거
        }

        if (isProjectile)
        {   // 발사체형일 경우 항상 업데이트에서 이동시켜줌
            if (aim != null)
            {  // 조준 방향이 있을 경우 앞으로 전진해서 타겟까지 거리를 진행하도록 설정
                if (speed > 0)
                {
                    transform.Translate(transform.up * speed * Time.deltaTime);
                }
            }
            else
            {  // 조준 방향이 없을 경우는 시작점에서 끝점까지 계속 날게 함
                if (speed > 0)
                {
                    Vector2 startPoint = transform.position;
                    Vector3 direction = (endPos - startPoint) / 8 * speed;
                    transform.position += direction;
                }
            }
        }

        // 플레이 영역을 벗어나는 경우 제거
        if (transform.position.x < -GameManager.instance.GetPlayStageRadiusWidth() || transform.position.x > GameManager.instance.GetPlayStageRadiusWidth() ||
            transform.position.y < -GameManager.instance.GetPlayStageRadiusWidth() || transform.position.y > GameManager.instance.GetPlayStageRadiusWidth())
        {
            DestroySelf();
        }
    }

    /// <summary>
    /// 방어막 히트 처리
    /// </summary>
    /// <param name="_col">충돌 정보</param>
    private void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.CompareTag("Bullet"))
        {
            Bullet hitBulletScript = _col.GetComponent<Bullet>();
            
            if (hitBulletScript.GetTeam() != Team.Player)
            {   // 플레이어가 아닌 경우
                hitBulletScript.SetBullet(Team.Player, hitBulletScript.GetBulletType(), 0, true, playerTeam, false);
                Vector2 targetPos = hitBulletScript.transform.position + (hitBulletScript.transform.position - transform.position).normalized;

                hitBulletScript.TargetPositionShot(targetPos, 0);
				DataManager.instance.AddDataBlockingCount(1);
				DataManager.instance.AddDataPlayScore(1);

				if (isLiveTimeMode)
                {  // 생존시간 모드일시는 데미지 0을 줌 (내부에서 신경쓰이기때문)
                    Damage(0);
                }
                else
                { // 기본 모드일시는 주어진 점수만큼 줌 (보통 1)
                    Damage(1);
                }

                SoundManager.instance.PlaySkillShield();  // 사운드 출력
            }
            else if (hitBulletScript.GetTeam() == Team.Player && hitBulletScript.GetPlayerTeam() != playerTeam)
            {  // 다른팀의 플레이어 인 경우 
                hitBulletScript.SetBullet(Team.Player, hitBulletScript.GetBulletType(), 0, true, playerTeam, false);
                Vector2 targetPos = hitBulletScript.transform.position + (hitBulletScript.transform.position - transform.position).normalized;
                hitBulletScript.TargetPositionShot(targetPos, 0);

				DataManager.instance.AddDataBlockingCount(1);
				DataManager.instance.AddDataPlayScore(1);
				
				if (isLiveTimeMode)
                {  // 생존시간 모드일시는 데미지 0을 줌 (내부에서 신경쓰이기때문)
                    Damage(0);
                }
                else
                { // 기본 모드일시는 주어진 점수만큼 줌 (보통 1)
                    Damage(1);
                }

                SoundManager.instance.PlaySkillShield();  // 사운드 출력
            }
        }
        else if(_col.CompareTag("Laser"))
        {
            Bullet hitBulletScript = _col.GetComponent<Bullet>();
            
            if (hitBulletScript.GetTeam() != Team.Player)
            {   // 플레이어가 아닌 경우
                if (isLiveTimeMode)
                {  // 생존시간 모드일시는 데미지 0을 줌 (내부에서 신경쓰이기때문)
                    Damage(0);
                }
                else
                { // 기본 모드일시는 주어진 점수만큼 줌 (보통 1)
                    Damage(1);
                }

                hitBulletScript.DestroySelf();

                SoundManager.instance.PlaySkillShield();  // 사운드 출력
            }
        }
    }

    /// <summary>
    /// 활성화시 처리할 내용
    /// </summary>
    void OnEnable()
    {
        SetInit();  // 초기화 함수 실행
    }

    /// <summary>
    /// 비활성화 시 처리할 내용
    /// </summary>
    void OnDisable()
    {
        transform.position = parentT.position;  // 첫 부모 위치로 리턴
        player.SetUnsafeMode();  // player 방어막 지우기
    }

    /// <summary>
    /// 초기화 설정
    /// </summary>
    private void SetInit()
    {
        if (player != null)
        {  // 플레이어 정보를 넘겨왔을경우 팀정보도 맞춤 적용
            playerTeam = player.GetPlayerTeam();  
        }

        if (isLiveTimeMode)
        {   // 생존시간 모드이면 생존시간 타이머 정보 갱신
            liveTimer = Time.time + defaultLiveTime;
        }

        guardCount = defaultGuardCount;  // 방어 카운트 초기화
        speed = defaultSpeed;  // 디폴트 스피드 초기화
        power = defaultPower;  // 방어막에 닿았을때 주는 데미지 계산 할때 쓰는 값 초기화
        transform.localRotation = Quaternion.identity;  // 로컬 회전값 초기화
        SetDefaultColor();  //  디폴트 컬러 적용
        if (isProjectile)
        {  // 발사체 타입인경우
            endPos = Random.insideUnitCircle * throwinsideUnitCircleWidth;  // 랜덤으로 도착점 생성
            transform.parent = parentT.parent;  // 부모 떼주기
            transform.position = parentT.position;   // 첫 부모 위치로 초기화
            transform.rotation = parentT.rotation;   // 첫 부모 각도대로 초기화
            Shoot();   // 날리기
        }
        else
        {  // 기본 설정을 피격 준비 상태로 만들기
            player.SetSafeMode();
        }
        SetGuardCountDisplay(); // 배리어 카운트 이미지 표시
    }

    /// <summary>
    /// 발사체 형 쉴드 던지기
    /// </summary>
    /// <param name="_speed">스피드</param>
    public void Shoot(float _speed = 0f)
    {   // 발사체형 스킬쉴드돌 상대에게 날리기
        if (_speed > 0)
        {  // 0보다 큰 값을 입력했을시 해당 값으로 변경
            speed = _speed;
        }
        else
        {   // 그게 아니면 디폴트 스피드로 수정
            speed = defaultSpeed;
        }

        if (aim != null)
        {   // 조준할 위치가 있는 경우
            Vector2 diff = transform.position + (aim.position - transform.position).normalized - transform.position;
            float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            transform.localRotation = Quaternion.Euler(0, 0, rotZ - 90);
        }
    }

    /// <summary>
    /// 디폴트 컬러로 설정
    /// </summary>
    private void SetDefaultColor()
    {
        mySpriteRenderer.color = guardColor;
    }

    /// <summary>
    /// 보호막 남은 카운트 이미지 표시 함수
    /// </summary>
    private void SetGuardCountDisplay()
    {
        if (guardCountObjs.Length > 0 && guardCount > 0)
        {   // 이미지가 대입 되었고 디폴트 값보다 클경우 해당 배열 넘버에 해당하는 이미지만 활성화 시킴
            for (int i = 0; i < guardCountObjs.Length; i++)
            {
                GameObject guardCountObj = guardCountObjs[i];
                guardCountObj.transform.rotation = Quaternion.identity;
                if (i == guardCount)
                {
                    guardCountObj.SetActive(true);
                }
                else
                {
                    guardCountObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 보호막 깎고 파괴하기
    /// </summary>
    /// <param name="_damageCount">깎을 양</param>
    public void Damage(int _damageCount = 1)
    {
        guardCount -= _damageCount;    // 방어양 데미지 주기
        if (guardCount <= 0)
        {  // 0이거나 0보다 낮으면
            DestroySelf();   // 파괴
        }
        else
        {
            SetGuardCountDisplay(); // 배리어 카운트 이미지 표시

            mySpriteRenderer.color = demageColor; // 색 변경

            CancelInvoke();
            Invoke("SetDefaultColor", 0.1f);
        }
    }

    /// <summary>
    /// 보호막 파괴하기
    /// </summary>
    public void DestroySelf()
    {
        if (parentT != null)
        {  // 본래 보호막으로 사용하는경우
            if(isPlayerGhostModeWhenDestroy)
            {
                player.SetUnsafeMode();
                player.SetGhost(2.0f, false);
            }

            destroyPosition = transform.position;
            transform.parent = parentT;   // 첫 부모 설정으로 리턴
            transform.localPosition = Vector3.zero;   // 로컬 포지션 초기화
            gameObject.SetActive(false);   // 비활성화
            
            if (destroyActiveObject != null)
            {
                destroyActiveObject.transform.position = destroyPosition;
                destroyActiveObject.SetActive(true);
            }
        }
        else
        {   // 발사체 모드인 경우는 아예 제거
            Destroy(gameObject);
        }   
    }
}
