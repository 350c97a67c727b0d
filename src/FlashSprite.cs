/*
 * Blinks a set of sprite renderers every flashIntervalSec. It either swaps their colour between
 * flashColor and the first renderer's starting colour or, with colour flashing off, toggles each
 * renderer's enabled flag.
 */
using UnityEngine;

public class FlashSprite : MonoBehaviour
{
    [SerializeField] private SpriteRenderer[] sprRnds;
    [SerializeField] private bool isColorFlash; // 색 깜박임 사용
    [SerializeField] private Color flashColor = Color.yellow;
    [SerializeField] private float flashIntervalSec = 0.5f;
    float flashTimer;
    Color defaultColor;
    // Start is called before the first frame update
    void Start()
    {
        // Taken once from the first renderer only, so every renderer reverts to this colour;
        // sprRnds must hold at least one renderer.
        defaultColor = sprRnds[0].color;
    }

    void OnEnable()
    {
        // Restarting here delays the first toggle by a full interval after each activation.
        flashTimer = Time.time + flashIntervalSec;
    }

    // Update is called once per frame
    void Update()
    {
        if(flashTimer < Time.time)
        {
            if (isColorFlash)
            {
                for (int i = 0; i < sprRnds.Length; i++)
                {
                    if (sprRnds[i].color == flashColor)
                    {
                        sprRnds[i].color = defaultColor;
                    }
                    else
                    {
                        sprRnds[i].color = flashColor;
                    }
                }
            }
            else
            {
                for (int i = 0; i < sprRnds.Length; i++)
                {
                    sprRnds[i].enabled = (sprRnds[i].enabled == false);
                }
            }

            flashTimer = Time.time + flashIntervalSec;
        }

        

    }
}
