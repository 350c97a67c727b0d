using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display FPS at Debug Text.
/// </summary>
public class FPSviewer : UnityEngine.MonoBehaviour
{
    [SerializeField]
    private Text fpsDisplayText;

    private float accum = 0;
    private int frames = 0;
    private float updateInterval = 0.5f;

    private float timeleft;

    void Start()
    {
        this.timeleft = this.updateInterval;
    }

    /// <summary>
    /// Averages the per-frame rate over a 0.5s window. Thirty frames at 1/60s each give 60 FPS.
    /// </summary>
    void Update()
    {
        this.timeleft -= Time.unscaledDeltaTime;
        // Scaled by timeScale over the real frame time, so the display reads 0 while the game is paused with timeScale 0.
        this.accum += Time.timeScale / Time.unscaledDeltaTime;
        ++this.frames;

        if (this.timeleft <= 0f)
        {
            float fpsRd = ( Mathf.Floor(this.accum / this.frames));

            fpsDisplayText.text = fpsRd + " FPS";

            this.timeleft = this.updateInterval;
            this.accum = 0;
            this.frames = 0;
        }
    }
}
