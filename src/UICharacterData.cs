/*
 * Builds a rich-text label of class icons, tinted by a per-class colour, for other UI to show as a
 * hero's class.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UICharacterData : MonoBehaviour 
{
	public static UICharacterData instance;

	[SerializeField]
	private Color[] heroClassColors;

	[SerializeField]
	private string heroClassIconStr = "★";

	void Awake() {
		instance = this;
	}

	public string GetHeroClassIconColorStr(int _classInt) {
		string resultStr = "<color=" + Utility.ToRGBHex(heroClassColors[_classInt]) + ">";
		// The loop runs _classInt + 1 times, so class 2 gives three icons; _classInt must also be
		// a valid index into heroClassColors.
		for (int i = 0; i <= _classInt; i++) {
			resultStr += heroClassIconStr;
		}
		resultStr += "</color>";
		return resultStr;
	}
}
