/*
 * Shows the play score from DataManager. It refreshes on enable once GameManager is ready, and
 * also every frame unless isOnce is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayScoreDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce;
    [SerializeField]
    private Text playScoreText;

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
        playScoreText.text = DataManager.instance.GetDataPlayScore().ToString();
    }

}
