/*
 * Shows one roster character as a selection tile. The GameObject's name is parsed as the
 * character's list index, and the tile copies in that character's sprite and class icons. It dims
 * locked characters and marks unplayed ones as new. OnEnable refreshes the tile and, once a
 * character is bound, rechecks it every second after a three-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Managers;

public class UICharacterSelectPage : MonoBehaviour 
{	
	[SerializeField]
	private Image image;

	[SerializeField]
	private Image newIcon;

	[SerializeField]
	private Text heroClassText;

	private int indexNum;
	private Player player;
	private SpriteRenderer playerSpriteRenderer;

	void Start () {
		SetInit ();
	}

	void OnEnable(){
		CancelInvoke ();
		if (GameManager.isManagerReady) {
			SetInit ();
			if (player != null) {
				InvokeRepeating ("CheckEnable", 3 , 1);
			}
		}
	}

	void OnDisable(){
		CancelInvoke ();
	}

	private void SetInit() {
		// The object name must be a plain integer; Convert.ToInt32 throws otherwise.
		indexNum = System.Convert.ToInt32 (gameObject.name);
			
		if(player == null) {
			// An index past the end of the list leaves player null and skips all display setup.
			if (GameManager.instance.GetCharacterList ().Length > indexNum) {
				player = GameManager.instance.GetCharacterInListAsIndexNumber (indexNum);
				playerSpriteRenderer = player.GetSpriteRenderer ();
			}
			else {
				return;
			}
		}

		heroClassText.text = UICharacterData.instance.GetHeroClassIconColorStr ((int)player.GetHeroClass());
		
		CheckEnable ();
	}

	void CheckEnable () {
		Color tmp = playerSpriteRenderer.color;
		if (player.GetPurchaseCondition () != Assets.Scripts.PurchaseCondition.Default && !DataManager.instance.HasUnlockIndexName (player.GetIndexName ())) {
			tmp.a = 0.2f;
			newIcon.enabled = false;
		}
		else {
			tmp.a = 1f;
			if (DataManager.instance.HasPlayedIndexName (player.GetIndexName ())) {
				newIcon.enabled = false;
			}
			else {
				newIcon.enabled = true;
			}
		}

		image.sprite = playerSpriteRenderer.sprite;
		image.color = tmp;
	}
}
