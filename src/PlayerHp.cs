/*
 * Toggles one HP pip between two sprites as the linked player's HP changes; SetInit must supply
 * the player and pip number first.
 */
using UnityEngine;

public class PlayerHp : MonoBehaviour {

    [SerializeField]
    private Sprite[] spritesOnOff;
    [SerializeField]
    private SpriteRenderer mySpriteRenderer;

    private Player player;
    private int hpNum;
    private int playerHp;

	void Update () {
        if (player != null)
        {
            // Cached HP starts at 0, so the sprite only changes once HP differs from it.
            if (playerHp != player.GetHp())
            {
                playerHp = player.GetHp();
                // For pip 3, HP 2 shows element 0 and HP 3 shows element 1.
                if (hpNum <= playerHp)
                {
                    mySpriteRenderer.sprite = spritesOnOff[1];
                }
                else
                {
                    mySpriteRenderer.sprite = spritesOnOff[0];
                }
            }
        }
	}

    public void SetInit(Player _player, int _hpNum)
    {
        player = _player;
        hpNum = _hpNum;
    }
}
