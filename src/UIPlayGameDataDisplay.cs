/*
 * Exposes ScoreBounce to other scripts through a static instance.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayGameDataDisplay : MonoBehaviour
{
    public static UIPlayGameDataDisplay instance;

    [SerializeField]
    private GameObject scoreGroup;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Deactivating and then reactivating scoreGroup runs its enable handlers again; does nothing
    /// if no group is assigned.
    /// </summary>
    public void ScoreBounce()
    {
        if (scoreGroup != null)
        {
            scoreGroup.SetActive(false);
            scoreGroup.SetActive(true);
        }
    }
}
