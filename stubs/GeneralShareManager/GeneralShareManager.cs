// Stand-in for the native share plugin: TakeScreenShot prints one line.
using UnityEngine;

public class GeneralShareManager
{
	public static GeneralShareManager instance = new GeneralShareManager();
	public void TakeScreenShot() { Debug.Log("GeneralShareManager: TakeScreenShot"); }
}
