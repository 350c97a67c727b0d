using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handle MakeTogether Scroll View Position.
/// Position has to set on first position
/// </summary>
public class ScrollController : MonoBehaviour
{
    [SerializeField]
    private ScrollRect myScrollRect;

    /// <summary>
    /// Each time the view opens, it jumps back to the top. A vertical normalized position of 1 is
    /// the top edge.
    /// </summary>
    void OnEnable()
    {
        myScrollRect.verticalNormalizedPosition = 1f;
    }
}
