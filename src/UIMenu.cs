/*
 * Hides the menu button while this menu is enabled and shows it again when the menu is disabled.
 */
using UnityEngine;

public class UIMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject menuBtn = null;
    [SerializeField]
    private GameObject contentsObj = null;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        menuBtn.SetActive(false);
    }

    void OnDisable()
    {
        menuBtn.SetActive(true);
    }

}
