using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Word only for GameMenu BGM mute button.
/// </summary>
public class UIBgmMuteButton : MonoBehaviour
{
    public static UIBgmMuteButton instance;
    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;
    [SerializeField]
    private Image myImg;

    private bool isMute = false;
   
    /// <summary>
    /// Polls every frame and redraws only when the BGM mute state differs from the cached value.
    /// </summary>
    void Update()
    {
        // Set Mute on/off. If BGM status need to be changed.
        if (isMute != SoundManager.instance.GetBgmMute())
        {
            SetButton(SoundManager.instance.GetBgmMute());
        }
    }

    void OnEnable()
    {
        if (GameManager.isManagerReady)
        {
            SetButton(SoundManager.instance.GetBgmMute());
        }
    }
        
    
    /// <summary>
    /// Muted shows offSprite, unmuted shows onSprite. The cached value drives the Update
    /// comparison.
    /// </summary>
    public void SetButton( bool _isMute = false)
    {
        isMute = _isMute;
        if (isMute == true)
        {
            myImg.sprite = offSprite;
        }
        else
        {
            myImg.sprite = onSprite;
        }
    }
}
