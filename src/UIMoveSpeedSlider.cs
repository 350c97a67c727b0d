/*
 * Lets a slider edit the stored player move speed, which the slider holds multiplied by 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMoveSpeedSlider : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text speedText;

    void OnEnable()
    {
        if (GameManager.isManagerReady)
        {
            // Example: a stored speed of 0.5 sets the slider to 5 and the label to 0.5.
            slider.value = DataManager.instance.GetPlayerMoveSpeed() * 10.0f;
            speedText.text = (slider.value/10.0f).ToString();
        }
    }

    void OnDisable()
    {
    }

    public void ValueChangeCheck()
    {
        // Divides by 10 before saving, reversing the scale set in OnEnable.
        DataManager.instance.SetPlayerMoveSpeed(slider.value / 10.0f);
        speedText.text = (slider.value / 10.0f).ToString();
    }
}
