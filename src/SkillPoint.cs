/*
 * Pooled skill-point pickup that keeps ObjectPoolManager's active count in step with enable and
 * disable, and on contact with a Player rewards that player and records the pickup.
 */
using UnityEngine;

public class SkillPoint : MonoBehaviour
{
    [SerializeField] private int skillPoint = 10;

    void OnEnable()
    {
        ObjectPoolManager.instance.ModificationActiveSkillPointCount(1);
    }

    void OnDisable()
    {
        ObjectPoolManager.instance.ModificationActiveSkillPointCount(-1);
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        Player player = _col.GetComponent<Player>();
        if (_col.CompareTag("Player") && player != null)
        {
            // The player gets skillPoint (10 by default), while the statistic counts one pickup
            // whatever the amount.
            player.AddSkillPoint(skillPoint);
            DataManager.instance.AddDataPickSkillPointCount(1);
            SoundManager.instance.PlayPickSkillPoint();
            PlayerStateDisplay.instance.DisplayPickSkillPoint();
            ObjectPoolManager.instance.SetPooling(gameObject);
        }
    }
}
