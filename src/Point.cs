/*
 * PVP score pickup: a Player-tagged collider that carries a Player component adds score to that
 * player's team through DataManager, then the object goes to SetPooling.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
    private int score = 1;

    public void SetInit(int _score)
    {
        score = _score;
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        Player player = _col.GetComponent<Player>();
        if (_col.CompareTag("Player") && player != null)
        {
            DataManager.instance.AddDataPvpScore(score, player.GetPlayerTeam());
            ObjectPoolManager.instance.SetPooling(gameObject);
        }
    }
}
