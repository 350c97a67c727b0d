// Stand-in for the floating combat text asset: Show prints one line of what it was given.
using UnityEngine;

public class CombatTextManager
{
	public static CombatTextManager instance = new CombatTextManager();
	public void Show(string text, Vector3 position, Color color = default, int size = 32, bool flag = false, Vector3 offset = default, float duration = 1f)
	{
		Debug.Log("CombatText: " + text + " at " + position + " color " + color + " size " + size + " " + flag + " offset " + offset + " for " + duration + "s");
	}
}
