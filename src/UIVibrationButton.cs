/*
 * Switches the button image between the on and off sprites to match the vibration setting in
 * DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVibrationButton : MonoBehaviour
{
    public static UIVibrationButton instance;

    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;
    [SerializeField]
    private Image myImg;

    /// <summary>
    /// Cached setting; Update calls SetButton only when the stored value differs from it.
    /// </summary>
    private bool isUse = true;

    void Update()
    {
        // Both checks wait for GameManager to be ready before reading DataManager.
        if (GameManager.isManagerReady && isUse != DataManager.instance.GetUseVibrate())
        {
            SetButton();
        }
    }

    void OnEnable()
    {
        if (GameManager.isManagerReady)
        {
            SetButton();
        }
    }

    public void SetButton()
    {
        isUse = DataManager.instance.GetUseVibrate();
        if (isUse)
        {
            myImg.sprite = onSprite;
        }
        else
        {
            myImg.sprite = offSprite;
        }
    }
}
