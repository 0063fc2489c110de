// Stand-in for Unity's Camera: plain, for running the scripts outside the engine.
// Screen and world map by a fixed scale: PixelsPerUnit screen pixels per world unit, screen centre = camera x/y.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static float PixelsPerUnit = 100f;

		// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var c in EngineHost.cameras)
					if (c.isActiveAndEnabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) / PixelsPerUnit,
				p.y + (screen.y - Screen.height / 2f) / PixelsPerUnit, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3((world.x - p.x) * PixelsPerUnit + Screen.width / 2f,
				(world.y - p.y) * PixelsPerUnit + Screen.height / 2f, world.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)), Vector3.forward);
		}
	}
}
