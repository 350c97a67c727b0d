/*
 * Shows the stored top total score for a difficulty, optionally after a localized label. It
 * refreshes on enable and, unless isOnce is set, every frame.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UITopTotalScoreDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce = false;
    [SerializeField]
    private bool isTitleText = false;
    [SerializeField]
    private GameDifficulty gameDifficulty;
    [SerializeField]
    private Text topTotalScoreText = null;
    [SerializeField]
    private bool isAutoDifficulty = true;

    void Update()
    {
        if (isOnce)
        {
            return;
        }
        Display();
    }

    void OnEnable()
    {
        if(GameManager.isManagerReady)
        {
            Display();
        }
    }

    void Display()
    {
        // With isAutoDifficulty the current GameManager difficulty is used, otherwise the
        // inspector's gameDifficulty; isTitleText adds the text for key over0004 and " : " in
        // front.
        topTotalScoreText.text = (isTitleText ? LanguageManager.instance.GetLanguage("over0004") + " : " : string.Empty) + DataManager.instance.GetTopTotalScore(isAutoDifficulty ? GameManager.instance.GetGameDifficulty() : gameDifficulty).ToString();
    }
}
