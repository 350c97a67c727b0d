/*
 * Shows the total score from DataManager. It refreshes on enable once GameManager is ready, and
 * also every frame unless isOnce is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITotalScoreDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce;
    [SerializeField]
    private Text totalScoreText;

    void Update()
    {
        if(isOnce)
        {
            return;
        }
        Display();
    }

    void OnEnable()
    {
        if (GameManager.isManagerReady)
        {
            Display();
        }
    }

    void Display()
    {
        totalScoreText.text = DataManager.instance.GetTotalScore().ToString();
    }

}
