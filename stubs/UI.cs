// Stand-in for the Unity engine's UI and scene manager (UnityEngine.UI, UnityEngine.SceneManagement):
// just the members that the scripts and the example call. Not Unity.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Remembers the scene asked for; the host ends the run and reports it.</summary>
	public static class SceneManager
	{
		public static string loadedScene;
		public static void LoadScene(string sceneName) => loadedScene = sceneName;
	}
}
