// Stand-in for UnityEngine.SceneManagement: scenes come from the host's scene table
// (player/Scenes.cs) and a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}

// Stand-in for UnityEngine.EventSystems: ShopPawnController imports it and uses nothing from it.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
