/*
 * Keeps a toggle button's image in step with the stored camera-shake setting: OnEnable sets it
 * once the managers are ready, and Update re-applies it whenever the cached flag differs from
 * DataManager's value.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UICameraShakeButton : MonoBehaviour {

	public static UICameraShakeButton instance;

	[SerializeField]
	private Sprite onSprite;

	[SerializeField]
	private Sprite offSprite;

	[SerializeField]
	private Image myImg;

	private bool isUse = true;

	void Update() {
		if (GameManager.isManagerReady) {
			if(isUse != DataManager.instance.GetUseCameraShake()) {
				SetButton();
			}
		}
	}

	void OnEnable(){
		if (GameManager.isManagerReady) {
			SetButton ();
		}
	}

	public void SetButton() {
		isUse = DataManager.instance.GetUseCameraShake();
		if (isUse) {
			myImg.sprite = onSprite;
		}
		else {
			myImg.sprite = offSprite;
		}
	}
}
