/*
 * While enabled, has the UI manager refresh its play button group every second, the first time
 * after one second; OnDisable stops it.
 */
using UnityEngine;

using UnityEngine.UI;
using Assets.Scripts;

public class UICharacterSelect : MonoBehaviour {

	[SerializeField]
	private UIManager uiManager2D;

	void OnEnable(){
		CancelInvoke ();
		InvokeRepeating ("CheckBtnGroup", 1 , 1);
	}

	void OnDisable(){
		CancelInvoke ();
	}

	void CheckBtnGroup (){
		uiManager2D.SetPlayBtnGroup ();
	}
}
