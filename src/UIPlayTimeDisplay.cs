/*
 * Shows the play time from DataManager. It refreshes on enable once GameManager is ready, and also
 * every frame unless isOnce is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayTimeDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce;
    [SerializeField]
    private Text playTimeText;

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
        // N2 gives two decimals with group separators in the current culture, so 75.5 shows as
        // 75.50.
        playTimeText.text = DataManager.instance.GetDataPlayTime().ToString("N2");
    }

}
