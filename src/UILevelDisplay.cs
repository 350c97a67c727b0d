/*
 * Shows GameManager's display level, rewriting the text only when the value changes.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UILevelDisplay : MonoBehaviour
{
    [SerializeField]
    private Text levelText;

    /// <summary>
    /// -1 makes the first frame write the text.
    /// </summary>
    private int level = -1;

    private void Update()
    {
        if(level != GameManager.instance.GetDisplayLevel())
        {
            level = GameManager.instance.GetDisplayLevel();
            levelText.text = level.ToString();
        }
    }
}
