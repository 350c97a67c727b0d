/*
 * Writes a credit line containing the game version into a UI text whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICopyright : MonoBehaviour {

	[SerializeField]
	private Text cpTxt; 

	void OnEnable(){
		// If the manager isn't ready yet, the text keeps its previous content.
		if(GameManager.isManagerReady) {
			cpTxt.text = "DEFENOID (V" + GameManager.instance.version + ")  BY  WELVAVIA COMPANY\nCOPYRIGHT 2017";
		}
	}
}
