using UnityEngine;

/// <summary>
/// Attached in GuideInfo Object.
/// Handle each guide panel in order.
/// </summary>
public class GuideMenu : MonoBehaviour {
    [SerializeField]
    private GameObject coverBg;
    [SerializeField]
    private GameObject guide1;
    [SerializeField]
    private GameObject guide2;
    [SerializeField]
    private GameObject guide3;
    [SerializeField]
    private GameObject guide4;


    void OnEnable()
    {
        ShowGuide1();
    }

    /// <summary>
    /// Clears only the guide panels and drops a pending step four. coverBg keeps whatever state the caller set.
    /// </summary>
    private void hideAllGuide()
    {
        CancelInvoke();
        guide1.SetActive(false);
        guide2.SetActive(false);
        guide3.SetActive(false);
        guide4.SetActive(false);
    }

    public void ShowGuide1()
    {
        hideAllGuide();
        guide1.SetActive(true);
        coverBg.SetActive(true);
    }

    public void ShowGuide2()
    {
        hideAllGuide();
        guide2.SetActive(true);
        coverBg.SetActive(true);
    }

    /// <summary>
    /// This step hides the cover background, unlike the other steps.
    /// </summary>
    public void ShowGuide3()
    {
        hideAllGuide();
        guide3.SetActive(true);
        coverBg.SetActive(false);
    }

    /// <summary>
    /// The panel appears only after a 7s delay, and until then no guide is visible. hideAllGuide's
    /// CancelInvoke stops repeated taps from queuing several delayed shows.
    /// </summary>
    public void ShowGuide4()
    {
        hideAllGuide();

        Invoke("ShowGuideAnimation4", 7f);
    }

    private void ShowGuideAnimation4()
    {
        guide4.SetActive(true);
        coverBg.SetActive(true);
    }
}
