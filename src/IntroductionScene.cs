/*
 * Plays the opening logo. The sprite starts transparent, fades in, stays for logoShowSec, fades
 * out, and then the loading screen moves on to scene index 1. A sound is scheduled to play partway
 * through the fade-in.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Attached Introduction logo image.
/// Display logo.
/// </summary>
public class IntroductionScene : MonoBehaviour {

    private SpriteRenderer sr;
    private Color color;
    [SerializeField]
    private float logoShowSec = 2f;
    [SerializeField]
    private AudioSource audio;


    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        color = sr.color;
        color.a = 0;
        sr.color = color;

        StartCoroutine(Fade());

        // Any pending Invoke is cleared before scheduling. The sound starts 1 s in on Android and
        // 1.5 s in elsewhere.
        CancelInvoke();
        if(Application.platform == RuntimePlatform.Android)
        {
            Invoke("PlaySound", 1f);
        }
        else
        {
            Invoke("PlaySound", 1.5f);
        }
    }

    // Controll Image alpha value.
    private IEnumerator Fade()
    {
        yield return new WaitForSeconds(0.5f);
        // Alpha moves 0.05 per frame, so fade speed follows the frame rate, while the waits use
        // scaled time.
        for (float f = 0f; f <= 1; f += 0.05f)
        {
            color.a = f;
            sr.color = color;

            yield return null;
        }
        yield return new WaitForSeconds(logoShowSec);
        for (float f = 1f; f >= 0f; f -= 0.05f)
        {
            color.a = f;
            sr.color = color;

            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        LoadGameScene();
        yield break;
    }

    private void PlaySound()
    {
        audio.Play();
    }

    private void LoadGameScene()
    {
        LoadingScreenManager.LoadScene(1);
    }

}
