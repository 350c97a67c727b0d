/*
 * Fills an image with the first player's skill-point ratio, updated each frame only between the
 * GameStart and GameOver events.
 */
using Assets.Scripts;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISkillGuageDisplay : MonoBehaviour
{
    [SerializeField]
    private Image skillPointImage;

    private Player player;
    private bool isDisplay;

    void Start()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
    }

    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
    }

    private void Update()
    {
        if (!isDisplay)
        {
            return;
        }
        // The float cast keeps the ratio fractional: 30 of 120 gives 0.25 rather than the integer
        // result 0.
        float fillAmount = (float)player.GetSkillPoint() / player.GetMaxSkillPoint();
        skillPointImage.fillAmount = fillAmount;
    }

    private void GameStart()
    {
        // The player is looked up again at each game start.
        player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
        isDisplay = true;
    }

    private void GameOver()
    {
        isDisplay = false;
    }
}
