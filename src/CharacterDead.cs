/*
 * Relays a game-over call from this object to the GameManager singleton.
 */
using Assets.Scripts;
using UnityEngine;

public class CharacterDead : MonoBehaviour
{
    public void GameOver()
    {
        GameManager.instance.GameOver();
    }
}
