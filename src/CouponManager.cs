/*
 * Redeems typed coupon codes for one-time in-game gifts. Start makes sure each code's redeemed
 * flag exists in ObscuredPrefs and hooks SubmitInput to the field's end-edit event. On submit the
 * text is normalized and the field cleared; a matching unused code grants coins, and for one code
 * a gold key, then plays the gift animation and shows a success notice. Used or unknown codes only
 * show a localized notice.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CouponManager : MonoBehaviour
{
    [SerializeField]
    private InputField inputField;

    /// <summary>
    /// Assigned as the whole onEndEdit event in Start, which replaces any listeners set on the
    /// field in the Inspector.
    /// </summary>
    InputField.SubmitEvent se;

    void Start()
    {
        // Defaults each flag to false only when missing, so an already redeemed code stays
        // redeemed across launches.
        if (ObscuredPrefs.HasKey("code0") == false)
        {
            ObscuredPrefs.SetBool("code0", false);
        }

        if (ObscuredPrefs.HasKey("code1") == false)
        {
            ObscuredPrefs.SetBool("code1", false);
        }

        se = new InputField.SubmitEvent();
        se.AddListener(SubmitInput);
        inputField.onEndEdit = se;
    }

    void SubmitInput(string _str)
    {
        if (_str.Length > 0)
        {
            // Spaces are stripped and the text lowercased so spaced or mixed-case entries still
            // match the lowercase cases; the field is cleared before any notice shows.
            string str = _str.Replace(" ", string.Empty).ToLower();

            inputField.text = string.Empty;

            switch (str)
            {
                case "hellommzzuu":
                    if (ObscuredPrefs.GetBool("code0") == false)
                    {
                        ObscuredPrefs.SetBool("code0", true);
                        DataManager.instance.AddCoin(1000);
                        UIGiftManager.instance.SetGiftAnimation(1000, 0);
                        PopupManager.instance.ShowNoticeCustomText(LanguageManager.instance.GetLanguage("coupon0004"), true);
                    }
                    else
                    {
                        PopupManager.instance.ShowNoticeCustomText(LanguageManager.instance.GetLanguage("coupon0003"), false);
                    }
                    break;

                case "showmethegift":
                    if (ObscuredPrefs.GetBool("code1") == false)
                    {
                        ObscuredPrefs.SetBool("code1", true);
                        DataManager.instance.AddCoin(1000);
                        DataManager.instance.AddGoldKey(1);
                        UIGiftManager.instance.SetGiftAnimation(1000, 1);
                        PopupManager.instance.ShowNoticeCustomText(LanguageManager.instance.GetLanguage("coupon0004"), true);
                    }
                    else
                    {
                        PopupManager.instance.ShowNoticeCustomText(LanguageManager.instance.GetLanguage("coupon0003"), false);
                    }
                    break;

                default:
                    PopupManager.instance.ShowNoticeCustomText(LanguageManager.instance.GetLanguage("coupon0002"), false);
                    break;
            }
        }
    }
}
