// Stand-in for Google Play game services (leaderboard): SendBoardScore prints one line.
using UnityEngine;

public class GameServiceManager
{
	public static GameServiceManager instance = new GameServiceManager();
	public void SendBoardScore() { Debug.Log("GameServiceManager: SendBoardScore"); }
}
