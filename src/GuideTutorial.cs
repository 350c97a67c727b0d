/*
 * Steps through the tutorial's guide panels one at a time. Each Show method hides every panel,
 * then shows its own with the cover background on, and OnEnable always restarts at guide0.
 * TraningStart clears the panels, hides the guide UI and hands control to GameManager to begin the
 * training game.
 */
using UnityEngine;

/// <summary>
/// Attached in GuideInfo Object.
/// Handle each guide panel in order.
/// Different orders than guideMenu.cs
/// </summary>
public class GuideTutorial : MonoBehaviour {
    [SerializeField]
    private GameObject coverBg;
    [SerializeField]
    private GameObject guide0;
    [SerializeField]
    private GameObject guide1;
    [SerializeField]
    private GameObject guide2;
    [SerializeField]
    private GameObject guide3;
    [SerializeField]
    private GameObject guide4;
    [SerializeField]
    private GameObject guide5;
    [SerializeField]
    private GameObject guideTutorial;

    void OnEnable()
    {       
        ShowGuide0();
    }

    /// <summary>
    /// Leaves coverBg alone; each Show method sets it afterwards.
    /// </summary>
    private void hideAllGuide()
    {
        guide0.SetActive(false);
        guide1.SetActive(false);
        guide2.SetActive(false);
        guide3.SetActive(false);
        guide4.SetActive(false);
        guide5.SetActive(false);
        guideTutorial.SetActive(false);
    }

    public void ShowGuide0()
    {
        hideAllGuide();
        guide0.SetActive(true);
        coverBg.SetActive(true);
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

    public void ShowGuide3()
    {
        hideAllGuide();
        guide3.SetActive(true);
        coverBg.SetActive(true);
    }

    public void ShowGuide4()
    {
        hideAllGuide();
        guide4.SetActive(true);
        coverBg.SetActive(true);
    }

    public void ShowGuide5()
    {
        hideAllGuide();
        guide5.SetActive(true);
        coverBg.SetActive(true);
    }

    /// <summary>
    /// The training panel is one more step, shown the same way with the cover on.
    /// </summary>
    public void ShowGuideTraning()
    {
        hideAllGuide();
        guideTutorial.SetActive(true);
        coverBg.SetActive(true);
    }

    /// <summary>
    /// Start real traning game 
    /// </summary>
    public void TraningStart()
    {
        // Only the panels are cleared here; coverBg is not touched before the guide UI is hidden.
        hideAllGuide();
        UIGuide.instance.HideGuide();
        GameManager.instance.GuideTraningStart();
    }
}
