/*
 * Pooled gold-key pickup: enabling and disabling keep ObjectPoolManager's active gold-key count
 * current, and contact with a Player-tagged collider adds one key to DataManager's total and
 * pickup statistic before passing the object to SetPooling.
 */
using UnityEngine;

public class GoldKey : MonoBehaviour
{
    [SerializeField] private float dropSpreadRadius = 0.5f;

    void OnEnable()
    {
        ObjectPoolManager.instance.ModificationActiveGoldKeyCount(1);
    }

    void OnDisable()
    {
        ObjectPoolManager.instance.ModificationActiveGoldKeyCount(-1);
    }

    public void SetGoldKey(bool _isDropped)
    {
        // Only dropped keys are scattered; others stay exactly where they were placed.
        if (_isDropped)
        {
            transform.position += (Vector3)(Random.insideUnitCircle * dropSpreadRadius);
        }
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.CompareTag("Player"))
        {
            DataManager.instance.AddGoldKey(1);
            DataManager.instance.AddDataPickGoldKeyCount(1);
            SoundManager.instance.PlayPickGoldKey();
            PlayerStateDisplay.instance.DisplayPickGoldKey();
            ObjectPoolManager.instance.SetPooling(gameObject);
        }
    }
}
