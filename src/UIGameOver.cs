/*
 * When shown after the managers are ready, displays the new-record marker only if DataManager
 * reports a new record.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Managers;

public class UIGameOver : MonoBehaviour {

	[SerializeField]
	private GameObject newRecordObject;

	void OnEnable () {
		if (GameManager.isManagerReady) {
			if (DataManager.instance.IsNewRecord ()) {
				newRecordObject.SetActive (true);
			} else {
				newRecordObject.SetActive (false);
			}
		}
	}
}
