/*
 * Keeps an installed skill object alive for liveTime seconds after each enable. In trap mode it
 * first detaches to its grandparent, at the parent's position or at the world origin. When the
 * time is up it goes back under its parent and deactivates, or it is destroyed if it had no
 * parent.
 */
using UnityEngine;
using Assets.Scripts;

public class SkillInstall : MonoBehaviour
{
    [Header("Init Set")]
    [SerializeField] private Player player;
    [SerializeField] private PlayerTeam playerTeam;
    [Range(0.0f, 10.0f)] [SerializeField] private float liveTime = 4.0f;
    [SerializeField] private bool isLandingParentPosition = true;
    // Custom Setting
    [SerializeField] private bool isTrapMode = false;
    private Transform parentT;


    private void Awake()
    {
        parentT = transform.parent;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        SetInit();
    }

    void OnDisable()
    {
        // Cancels a pending DestroySelf left by an earlier activation. SetInit also cancels before
        // scheduling, so enabling the object again restarts the full liveTime.
        CancelInvoke();
    }

    private void SetInit()
	{
        if (player != null)
        {
            playerTeam = player.GetPlayerTeam();
        }

        if (isTrapMode)
        {
            transform.parent = parentT.parent;

            if (isLandingParentPosition)
            {
                transform.position = parentT.position;
            }
            else
            {
                transform.position = Vector2.zero;
            }
            transform.rotation = Quaternion.identity;
        }

        CancelInvoke();
        Invoke("DestroySelf", liveTime);
    }

	private void DestroySelf()
	{
        if (parentT != null)
        {
            transform.parent = parentT;
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
