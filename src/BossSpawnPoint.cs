/*
 * Exposes the most recently awakened spawn point's world position through a static instance.
 */
using UnityEngine;

public class BossSpawnPoint : MonoBehaviour
{
    public static BossSpawnPoint instance = null;

    void Awake()
    {
        instance = this;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
