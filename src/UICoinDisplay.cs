/*
 * Copies the current coin total from DataManager into the text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Managers;


public class UICoinDisplay : MonoBehaviour {

	[SerializeField]
	private Text coinText;

	void Update () {
		coinText.text = DataManager.instance.GetCoin ().ToString ();
	}
}
