/*
 * Hides the add-HP button group once DataManager reports that extra HP is active and shows it
 * otherwise, polling every frame.
 */
using UnityEngine;

public class UIAddHpDisplay : MonoBehaviour {

    [SerializeField]
    private GameObject btnGroup;

    private bool isAddionalHp = false; 
    
    void Update()
    {
        // Comparing against the cached flag means SetDisplay runs only when the value changes.
        if (isAddionalHp != DataManager.instance.GetAddionalHp())
        {
            SetDisplay();
        }

    }

    void OnEnable()
    {
        if (GameManager.isManagerReady)
        {
            SetDisplay();
        }
    }

    private void SetDisplay()
    {
        // swtich on/off AddHp Object.
        isAddionalHp = DataManager.instance.GetAddionalHp();
        if (isAddionalHp == true)
        {
            btnGroup.SetActive(false);
        }
        else
        {
            btnGroup.SetActive(true);
        }
    }
}
