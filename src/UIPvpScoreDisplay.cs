/*
 * Each frame writes the PvP score of the team chosen in the inspector.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class UIPvpScoreDisplay : MonoBehaviour
{
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private PlayerTeam playerTeam;

    // Update is called once per frame
    void Update()
    {
        scoreText.text = DataManager.instance.GetPvpScore(playerTeam).ToString();
    }
}
