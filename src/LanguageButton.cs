/*
 * Marks this language box as selected when its indexNum equals the current language index. It
 * refreshes on enable and on each language change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageButton : MonoBehaviour {
    [SerializeField]
    private int indexNum;
    [SerializeField]
    private Image boxImage;

    [SerializeField]
    private Sprite selSpr;
    [SerializeField]
    private Sprite unselSpr;


    private void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so a disabled button still updates and a
        // destroyed one is no longer called.
        GameEventManager.LanguageChange += LanguageChange;
    }

    void OnDestroy()
    {
        GameEventManager.LanguageChange -= LanguageChange;
    }

    void OnEnable()
    {
        LanguageChange();
    }

    private void LanguageChange()
    {
        if (GameManager.isManagerReady)
        {
            if (indexNum == LanguageManager.instance.GetLanguageIndexNum())
            {
                boxImage.sprite = selSpr;
            }
            else
            {
                boxImage.sprite = unselSpr;
            }
        }
    }
}
