/*
 * Counts a continue window down from defaultLimitTime. It fills a gauge through the material's
 * _Fill property, swaps a number sprite each whole second and switches gauge and number to
 * fewLimitColor when little time is left. OnEnable resets and starts the timer, and Update
 * advances it only while isCount is set. Reaching zero reports the player's death to GameManager
 * and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Display Timer at Continue Option.
/// </summary>
public class ContinueTimer : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other code reaches whichever instance woke last.
    /// </summary>
    public static ContinueTimer instance;

    [SerializeField]
    private SpriteRenderer guageRnder;

    [SerializeField]
    private SpriteRenderer countNumberRnder;

    [SerializeField]
    private Sprite[] countNumberSprites;

    private bool isCount;
    [SerializeField]
    private float defaultLimitTime = 5f;
    [SerializeField]
    private float fewLimitTime = 3f;
    [SerializeField]
    private Color defaultColor = Color.white;
    [SerializeField]
    private Color fewLimitColor = Color.red;

    private float limitTime;
    private int count;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (isCount == false)
        {
            return;
        }

        if (limitTime > 0)
        {
            limitTime -= Time.deltaTime;
            Display();
            if (limitTime <= 0)
            {
                GameManager.instance.PlayerDead();
                DestroySelf();
            }
        }

    }

    private void OnEnable()
    {
        limitTime = defaultLimitTime;
        // -1 matches no real second, so the first Display always sets the sprite and rechecks the
        // color.
        count = - 1;
        SetGuageColor();
        StartTimer();
    }

    /// <summary>
    /// Pause the timer.
    /// </summary>
    public void PauseTimer()
    {
        isCount = false;
    }

    /// <summary>
    /// Resume the Timer.
    /// </summary>
    public void StartTimer()
    {
        isCount = true;
    }

    private void SetGuageColor()
    {
        if (limitTime > fewLimitTime)
        {
            guageRnder.color = defaultColor;
            guageRnder.material.SetColor("_BgColor", defaultColor);
            countNumberRnder.color = defaultColor;
        }
        else
        {
            guageRnder.color = fewLimitColor;
            guageRnder.material.SetColor("_BgColor", fewLimitColor);
            countNumberRnder.color = fewLimitColor;
        }
    }

    private void Display()
    {
        float gauge = (defaultLimitTime - limitTime)/ defaultLimitTime;
        guageRnder.material.SetFloat("_Fill", gauge);
           
        // This is the number of elapsed whole seconds. With a default of 5 and limitTime 3.4,
        // gauge is 0.32 and the index is floor(1.6) = 1.
        int tempCount = (int)Mathf.Floor(gauge * defaultLimitTime);
        if(count != tempCount)
        {
            count = tempCount;
            countNumberRnder.sprite = countNumberSprites[count];
            // The color is rechecked only when the second changes. With defaults of 5 and 3, the
            // warning color appears at the 2-second mark, when remaining time is no longer above
            // 3.
            SetGuageColor();
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
