/*
 * Cycles a sprite's color through a team-specific palette. Each time the interval passes it moves
 * one entry forward, and after the last entry it wraps back to the first.
 */
using UnityEngine;
using Assets.Scripts;

public class FlashColor : MonoBehaviour
{
    // Sprite Set
    [Header("Sprite Set")]
    [SerializeField] private SpriteRenderer mySpriteRenderer;
    [SerializeField] private Color[] playerFlashColors;
    [SerializeField] private Color[] enemyFlashColors;
    private float flashColorTimer = 0.0f;
    private Color[] flashColor;
    private int currentIdx;
    private int lastIdx;
    // Stat Set
    [Header("Stat Set")]
    [SerializeField] private Team team = Team.Player;
    [SerializeField] private float flashColorIntervalSec = 0.03f;

    /// <summary>
    /// The palette is chosen once, here, so changing team after Start does not change the colors
    /// shown.
    /// </summary>
    private void Start()
    {
        if (team == Team.Player)
        {
            flashColor = playerFlashColors;
        }
        else
        {
            flashColor = enemyFlashColors;
        }
        currentIdx = 0;
        lastIdx = flashColor.Length - 1;
    }

    private void Update()
    {
        // flashColorTimer holds the absolute time of the next change, and its start value of 0
        // makes the first frame apply color 0 at once. Only one step happens per frame, so with a
        // 0.03 s interval and three colors a full cycle takes at least three frames.
        if (flashColorTimer < Time.time)
        {
            mySpriteRenderer.color = flashColor[currentIdx];

            if (currentIdx >= lastIdx)
            {
                currentIdx = 0;
            }
            else
            {
                currentIdx++;
            }
            flashColorTimer = Time.time + flashColorIntervalSec;
        }
    }
}
