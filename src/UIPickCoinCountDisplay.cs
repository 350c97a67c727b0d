/*
 * Shows the picked-coin count from DataManager. It refreshes on enable once GameManager is ready,
 * and also every frame unless isOnce is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPickCoinCountDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce;
    [SerializeField]
    private Text pickCoinCountText;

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
        pickCoinCountText.text = DataManager.instance.GetDataPickCoinCount().ToString();
    }

}
