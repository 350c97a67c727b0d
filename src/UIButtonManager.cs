/*
 * Gives UI buttons a method that plays the shared click sound.
 */
using UnityEngine;

public class UIButtonManager : MonoBehaviour
{
    [SerializeField] UIManager uiManager2D;

    public void UIBtnClickSound()
    {
        SoundManager.instance.PlayUiClick();
    }
}
