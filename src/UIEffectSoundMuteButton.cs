/*
 * Mirrors SoundManager's effect-sound mute state in a button image: muted shows offSprite, unmuted
 * shows onSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class UIEffectSoundMuteButton : MonoBehaviour {

	public static UIEffectSoundMuteButton instance;

	[SerializeField]
	private Sprite onSprite;

	[SerializeField]
	private Sprite offSprite;

	[SerializeField]
	private Image myImg;

	private bool isMute;

	void Update() {
		// Update polls every frame without the manager-ready check that OnEnable uses, and redraws
		// only when the cached flag differs.
		if(isMute != SoundManager.instance.GetEffectSoundMute()) {
			SetButton (SoundManager.instance.GetEffectSoundMute());
		}
	}

	void OnEnable(){
		if (GameManager.isManagerReady) {
			SetButton (SoundManager.instance.GetEffectSoundMute ());
		}
	}

	public void SetButton(bool _isMute = false) {
		isMute = _isMute;
		if (isMute) {
			myImg.sprite = offSprite;
		}
		else {
			myImg.sprite = onSprite;
		}
	}
}
