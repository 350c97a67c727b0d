/*
 * Flashes a text and/or image once per interval, either by swapping its colour between
 * defaultColor and flashColor or by toggling the component on and off; null references are
 * skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFlash : MonoBehaviour {

	[SerializeField]
	private Text flashText;

	[SerializeField]
	private Image flashImage;

	[SerializeField]
	private bool isColorFlash;

	private float flashTimer;

	[SerializeField]
	private float flashIntervalSec = 0.5f;

	[SerializeField]
	private Color defaultColor = Color.white;

	[SerializeField]
	private Color flashColor = Color.yellow;

	void OnEnable () {
		// Enabling delays the first flash by one full interval.
		flashTimer = Time.time + flashIntervalSec;
	}

	void Update () {
		if (flashTimer < Time.time) {
			if (isColorFlash) {
				if (flashText != null) {
					// Any colour other than flashColor counts as not flashing, so the first swap
					// always sets flashColor.
					if (flashText.color == flashColor) {
						flashText.color = defaultColor;
					} else {
						flashText.color = flashColor;
					}
				}

				if (flashImage != null) {
					if (flashImage.color == flashColor) {
						flashImage.color = defaultColor;
					} else {
						flashImage.color = flashColor;
					}
				}
			} else {
				if (flashText != null) {
					flashText.enabled = !(flashText.enabled);
				}

				if (flashImage != null) {
					flashImage.enabled = !(flashImage.enabled);
				}
			}
			flashTimer = Time.time + flashIntervalSec;
		}
	}
}
