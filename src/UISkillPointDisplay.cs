/*
 * Shows the first player's skill points as text in one of three formats chosen in the inspector.
 * Update finds the player if needed, then rewrites the text only when the current or maximum value
 * changes.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UISkillPointDisplay : MonoBehaviour
{
    /// <summary>
    /// Hp shows the current skill points, MaxHp the maximum, and HpPerMaxHp both, as in "30 / 120".
    /// </summary>
    private enum DisplayType
    {
        Hp,
        HpPerMaxHp,
        MaxHp
    }

    public static UISkillPointDisplay instance;

    [SerializeField]
    private Text skillPointText;
    [SerializeField]
    private DisplayType displayType;

    private Player player;

    /// <summary>
    /// Both start at 0, so SetPlayer passes true to force the first write even when the player also
    /// has 0.
    /// </summary>
    private int skillPoint;
    private int maxSkillPoint;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if(player == null)
        {
            player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
            if(player != null)
            {
                SetPlayer(player);
            }
            return;
        }

        SetDisplay(false);
    }

    public void SetPlayer(Player _player)
    {
        player = _player;
        SetDisplay(true);
    }

    private void SetDisplay(bool _isRefresh)
    {
        if(skillPoint != player.GetSkillPoint() || maxSkillPoint != player.GetMaxSkillPoint() || _isRefresh)
        {
            skillPoint = player.GetSkillPoint();
            maxSkillPoint = player.GetMaxSkillPoint();
            if(displayType == DisplayType.Hp)
            {
                skillPointText.text = skillPoint.ToString();
            }
            else if(displayType == DisplayType.MaxHp)
            {
                skillPointText.text = maxSkillPoint.ToString();
            }
            else
            {
                // HpPerMaxHp reaches this branch, since only Hp and MaxHp are tested above.
                skillPointText.text = skillPoint.ToString() + " / " + maxSkillPoint.ToString();
            }
        }
    }
}
