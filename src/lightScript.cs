using UnityEngine;

/// <summary>
/// Fades the light to zero and then destroys its object.
/// </summary>
public class lightScript : MonoBehaviour
{
    private bool isFading;
    public float Sqr;

	// Use this for initialization
	void Start ()
    {
        isFading = true;
        gameObject.GetComponent<Light>().intensity = 7;
        // Intensity squared with its sign kept, so 7 gives 49.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isFading)
        {
            // Scaled by the frame time: at 60 fps this subtracts about 60 × 49 × 0.0001 ≈ 0.29 per frame.
            gameObject.GetComponent<Light>().intensity -= ((Time.deltaTime * 60 * 60) * Sqr) * 0.0001f;

            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
	}
}
