/*
 * Pooled coin pickup: enabling and disabling adjust ObjectPoolManager's active-coin count, and a
 * trigger contact from a Player-tagged collider credits coinNum to DataManager, plays a sound,
 * shows a cue and passes the object to ObjectPoolManager.SetPooling.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField] private float dropSpreadRadius = 0.5f;
    private int coinNum = 1;

    void OnEnable()
    {
        ObjectPoolManager.instance.ModificationActiveCoinCount(1);
    }

    void OnDisable()
    {
        ObjectPoolManager.instance.ModificationActiveCoinCount(-1);
    }

    public void SetCoin(bool _isDropped, int _coinNum)
    {
        coinNum = _coinNum;
        if (_isDropped)
        {
            // The offset stays within dropSpreadRadius (0.5 by default), which scatters dropped
            // coins around the spawn spot.
            transform.position += (Vector3)(Random.insideUnitCircle * dropSpreadRadius);
        }
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.CompareTag("Player"))
        {
            DataManager.instance.AddCoin(coinNum);
            DataManager.instance.AddDataPickCoinCount(coinNum);
            SoundManager.instance.PlayPickCoin();
            PlayerStateDisplay.instance.DisplayPickCoin();
            ObjectPoolManager.instance.SetPooling(gameObject);
        }
    }
}
