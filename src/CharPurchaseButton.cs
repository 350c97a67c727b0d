/*
 * Enables a purchase button for the selected character and shows its store price once the in-app
 * purchaser is initialized; otherwise it disables the button and shows a dash.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharPurchaseButton : MonoBehaviour {

  [SerializeField] private Text localizedPriceText = null;

  private string inAppPurchaserId;

  //------------------------------------------------------------------------

  private void OnEnable() {
    if (GameManager.isManagerReady) {
      if (InAppPurchaser.isReady && InAppPurchaser.instance.IsInitialized()) {
        inAppPurchaserId = GameManager.instance.GetCharacterInListAsIndexNumber(GameManager.instance.GetCharacterIndexNum()).GetIndexName();

        gameObject.GetComponent<Button>().interactable = true;

        if (localizedPriceText != null) {
          // The character's index name serves as the product id, and Insert puts a space after the
          // first character, so "$1.99" becomes "$ 1.99".
          localizedPriceText.text = InAppPurchaser.instance.GetLocalizedPriceString(inAppPurchaserId).Insert(1, " ");
        }
      }
      else {
        gameObject.GetComponent<Button>().interactable = false;

        if (localizedPriceText != null) {
          localizedPriceText.text = "-";
        }
      }
    }
  }
}
