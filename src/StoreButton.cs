/*
 * Fills in a store button when the purchaser is ready and initialized. The button becomes
 * interactable and, if inAppPurchaserId is set, shows that product's description and localized
 * price. Otherwise the button is disabled and both texts show "-".
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreButton : MonoBehaviour {
    [SerializeField]
    private Text storeDescriptionText;
    [SerializeField]
    private Text localizedPriceText;
    [SerializeField]
    private string inAppPurchaserId = string.Empty;

    /// <summary>
    /// This runs only on enable, so a purchaser that finishes initializing later is reflected only
    /// the next time the button is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (InAppPurchaser.isReady && InAppPurchaser.instance.IsInitialized())
        {
            // Expects a Button component on this same object.
            gameObject.GetComponent<Button>().interactable = true;

            if (inAppPurchaserId.Length > 0)
            {
                if (storeDescriptionText != null)
                {
                    storeDescriptionText.text = InAppPurchaser.instance.GetCustomDescription(inAppPurchaserId);
                }

                if (localizedPriceText != null)
                {
                    localizedPriceText.text = InAppPurchaser.instance.GetLocalizedPriceString(inAppPurchaserId);
                }
            }
        }
        else
        {
            gameObject.GetComponent<Button>().interactable = false;
            if (storeDescriptionText != null)
            {
                storeDescriptionText.text = "-";
            }

            if (localizedPriceText != null)
            {
                localizedPriceText.text = "-";
            }
        }
    }
}
