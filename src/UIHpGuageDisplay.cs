/*
 * Draws the first player's HP as a centered row of pooled images. There is one slot per max HP
 * point, tinted defaultColor up to the default maximum and additionalColor beyond it, and filled
 * for each current HP point. Update finds the player if none is assigned and then redraws only
 * when HP, max HP or default max HP differ from the cached copies; SetPlayer forces a full redraw.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UIHpGuageDisplay : MonoBehaviour
{
    public static UIHpGuageDisplay instance;

    [SerializeField]
    private Player player;
    [SerializeField]
    private Image[] images;

    private float startPosX;
    [SerializeField]
    private float betweenImagesGap = 5f;

    [SerializeField]
    private Sprite blankSprite;
    [SerializeField]
    private Sprite fillSprite;

    [SerializeField]
    private Color defaultColor = Color.red;
    [SerializeField]
    private Color additionalColor = Color.yellow;

    /// <summary>
    /// -1 marks nothing drawn yet, so the first check differs from any non-negative value.
    /// </summary>
    private int hp = -1;
    private int maxHp = -1;
    private int defaultMaxHp = -1;

    private void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        if(player == null)
        {
            player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
            if(player != null)
            {
                SetPlayer(player);
            }
            // Even when a player is found, this frame ends here, because SetPlayer has already
            // drawn it.
            return;
        }

        if(hp != player.GetHp() || maxHp != player.GetMaxHp() || defaultMaxHp != player.GetDefaultMaxHp())
        {
            SetDisplay(false);
        }
    }

    public void SetPlayer(Player _player)
    {
        player = _player;
        SetDisplay(true);
    }

    private void SetDisplay(bool _isRefresh)
    {
        if(maxHp != player.GetMaxHp() || defaultMaxHp != player.GetDefaultMaxHp() || _isRefresh)
        {
            maxHp = player.GetMaxHp();
            defaultMaxHp = player.GetDefaultMaxHp();
            //드로우
            float imageSize = images[0].rectTransform.sizeDelta.x;
            float totalGuageSize = imageSize * maxHp + betweenImagesGap * (maxHp - 1);
            startPosX = -(totalGuageSize) * 0.5f + imageSize * 0.5f;

            for (int i = 0; i < images.Length; i++)
            {
                Image image = images[i];
                if(i < maxHp)
                {
                    if(i < defaultMaxHp)
                    {
                        image.color = defaultColor;
                    }
                    else
                    {
                        image.color = additionalColor;
                    }

                    image.enabled = true;
                    image.rectTransform.anchoredPosition = new Vector2(startPosX + (i * imageSize) + (i * betweenImagesGap), image.rectTransform.anchoredPosition.y);
                }
                else
                {
                    image.enabled = false;
                }
            }
        }

        if(hp != player.GetHp() || _isRefresh)
        {
            hp = player.GetHp();
            // Indexes images up to maxHp - 1, so the array must hold at least maxHp images.
            for (int i = 0; i < maxHp; i++)
            {
                Image image = images[i];
                if(i < hp)
                {
                    // Sprite 채움
                    image.sprite = fillSprite;
                }
                else
                {
                    // Sprite 공백
                    image.sprite = blankSprite;
                }
            }
        }
    }
}
