using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UIGoldKeyDisplay : MonoBehaviour
{
    [SerializeField]
    private Text goldKeyText;

    // Update is called once per frame
    private void Update()
    {
        goldKeyText.text = DataManager.instance.GetGoldKey().ToString();
    }
}
