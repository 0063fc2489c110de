// Stand-in for Unity's UnityEngine.UI and UnityEngine.iOS namespaces: the scripts only name them in `using`,
// so each holds one tiny type. Plain, for running the scripts outside the engine.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}
}

namespace UnityEngine.iOS
{
	public static class Device
	{
		public static string systemVersion { get { return ""; } }
	}
}
