using UnityEngine;
using UnityEngine.UI;

public class LanguageChanger : MonoBehaviour {
    [SerializeField]
    private Text txt;
    [SerializeField]
    private string languageCode;

    /// <summary>
    /// When txt is left unassigned, it falls back to the Text on the same object.
    /// </summary>
    void Start()
    {
        GameEventManager.LanguageChange += LanguageChange;
        if(txt == null)
        {
            txt = GetComponent<Text>();
        }
        LanguageChange();
    }

    void OnDestroy()
    {
        GameEventManager.LanguageChange -= LanguageChange;
    }

    void OnEnable()
    {
        LanguageChange();
    }

    /// <summary>
    /// OnEnable runs before Start on the first enable, so txt may still be null here. The null
    /// check then skips the update, and Start makes it once txt is found.
    /// </summary>
    private void LanguageChange()
    {
        if (GameManager.isManagerReady == true && txt != null && languageCode != null)
        {
            txt.text = LanguageManager.instance.GetLanguage(languageCode);
        }
    }
}
