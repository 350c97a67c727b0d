// Stand-in for the loading screen asset: LoadScene hands the index straight to SceneManager.
using UnityEngine.SceneManagement;

public class LoadingScreenManager
{
	public static void LoadScene(int levelNum) => SceneManager.LoadScene(levelNum);
}
