/*
 * Gives other code a static handle to replay the coin and gold-key groups: turning a group off and
 * on again makes its components run their enable logic anew.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDataDisplay : MonoBehaviour {

	public static UIDataDisplay instance;

	[SerializeField]
	private GameObject coinGroup;

	[SerializeField]
	private GameObject goldKeyGroup;

	void Awake(){
		instance = this;
	}

	public void CoinDataBounce() {
		if (coinGroup != null) {
			coinGroup.SetActive (false);
			coinGroup.SetActive (true);
		}
	}

	public void GoldKeyDataBounce() {
		if (goldKeyGroup != null) {
			goldKeyGroup.SetActive (false);
			goldKeyGroup.SetActive (true);
		}
	}
}
