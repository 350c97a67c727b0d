/*
 * Shows the picked gold-key count from DataManager. It refreshes on enable once GameManager is
 * ready, and also every frame unless isOnce is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPickGoldKeyCountDisplay : MonoBehaviour
{
    [SerializeField]
    private bool isOnce;
    [SerializeField]
    private Text pickGoldKeyCountText;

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
        pickGoldKeyCountText.text = DataManager.instance.GetDataPickGoldKeyCount().ToString();
    }

}
