/*
 * Shows the pause button while play is running. GameStart, GameResume and GameContinue show it,
 * while GamePause and GameContinueAsk hide it.
 */
using Assets.Scripts;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayGameGroup : MonoBehaviour
{
    [SerializeField]
    private GameObject pauseButton;

    /// <summary>
    /// Subscribing in Start means events raised before this object starts are not received.
    /// </summary>
    void Start()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GamePause += GamePause;
        GameEventManager.GameResume += GameResume;
        GameEventManager.GameContinueAsk += GameContinueAsk;
        GameEventManager.GameContinue += GameContinue;
    }

    /// <summary>
    /// Handlers are removed here so the static events stop calling into this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GamePause -= GamePause;
        GameEventManager.GameResume -= GameResume;
        GameEventManager.GameContinueAsk -= GameContinueAsk;
        GameEventManager.GameContinue -= GameContinue;
    }

    private void GameStart()
    {
        pauseButton.SetActive(true);
    }

    private void GamePause()
    {
        pauseButton.SetActive(false);
    }

    private void GameResume()
    {
        pauseButton.SetActive(true);
    }

    private void GameContinueAsk()
    {
        pauseButton.SetActive(false);
    }

    private void GameContinue()
    {
        pauseButton.SetActive(true);
    }
}
