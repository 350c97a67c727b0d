/*
 * Each time the object is enabled, it heals the assigned player by healingNum and switches itself
 * straight back off, acting as a one-shot heal. Without a player it heals nothing and is
 * destroyed.
 */
using UnityEngine;
using Assets.Scripts;

public class SkillHealing : MonoBehaviour
{
    public static SkillHealing instance;

    [SerializeField] private Player player;
    [Header("Init Set")]
    [SerializeField] private int healingNum = 1;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        SetInit();
    }

    private void SetInit()
    {
        if (player != null) player.Healing(healingNum);
        DestroySelf();
    }

    private void DestroySelf()
    {
        if (player != null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
