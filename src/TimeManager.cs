/*
 * Keeps separate speed multipliers for the player and for enemies, each 1 by default, which other
 * code reads through the getters. A setter changes one multiplier and, if given a positive timer,
 * starts a coroutine that restores 1 after that many seconds. Each setter first stops its pending
 * restore coroutine, so only the latest call's timer applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour {
    public static TimeManager instance = null;

    public static bool isReady = false;



    // 플레이어와 적의 시간을 분리하여 제어합니다.

    float playerChangedLifeTimeAvailableTime = 0;
    /// <summary>
    /// Wait length for the restore coroutine, read when the coroutine starts.
    /// </summary>
    float enemyChangedLifeTimeAvailableTime = 0;


    float playerLifeTime = 1f;
    float enemyLifeTime = 1f;





    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GameEventManager.GameReady += GameReady;
        GameEventManager.GameStart += GameStart;
        GameEventManager.SetLevel += SetLevel;
        GameEventManager.GameOver += GameOver;

        isReady = true;
    }

    void OnDestroy()
    {
        GameEventManager.GameReady -= GameReady;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.SetLevel -= SetLevel;
        GameEventManager.GameOver -= GameOver;
    }


    void GameReady()
    {
    }
    void GameStart()
    {
    }
    void SetLevel()
    {
    }
    void GameOver()
    {
    }


    public void SetDeltaTime(float _deltaTime = 1f)
    {
    }

    // 시간 속도 - 플레이어
    public void SetPlayerLifeTime(float _lifeTime = 1f, float _timer = 4f)
    {
        playerLifeTime = _lifeTime;
        playerChangedLifeTimeAvailableTime = _timer;

        // Stopping by name matches the start by name below, which cancels an earlier restore so it
        // cannot reset a newer value.
        StopCoroutine("PlayerLifeTimeSetDefaultCoroutine");

        // With a timer of 0 or less, the new multiplier stays until another setter or
        // SetDefaultPlayerLifeTime changes it.
        if (_timer > 0f)
        {
            StartCoroutine("PlayerLifeTimeSetDefaultCoroutine");
        }
    }
    public void SetDefaultPlayerLifeTime()
    {
        playerLifeTime = 1f;
    }
    public float GetPlayerLifeTime()
    {
        return playerLifeTime;
    }

    // 시간 속도 - 적
    public void SetEnemyLifeTime(float _lifeTime = 1f, float _timer = 4f)
    {
        enemyLifeTime = _lifeTime;
        enemyChangedLifeTimeAvailableTime = _timer;

        // Same rule as the player setter: cancel any pending restore, then restart it only for a
        // positive timer.
        StopCoroutine("EnemyLifeTimeSetDefaultCoroutine");

        if (_timer > 0f)
        {
            StartCoroutine("EnemyLifeTimeSetDefaultCoroutine");
        }
    }
    public void SetDefaultEnemyLifeTime()
    {
        enemyLifeTime = 1f;
    }
    public float GetEnemyLifeTime()
    {
        return enemyLifeTime;
    }




    IEnumerator PlayerLifeTimeSetDefaultCoroutine()
    {
        yield return new WaitForSeconds(playerChangedLifeTimeAvailableTime);
        SetDefaultPlayerLifeTime();
    }
    IEnumerator EnemyLifeTimeSetDefaultCoroutine()
    {
        yield return new WaitForSeconds(enemyChangedLifeTimeAvailableTime);
        SetDefaultEnemyLifeTime();
    }

}
