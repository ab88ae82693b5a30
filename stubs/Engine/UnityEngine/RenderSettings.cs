// Stand-in for Unity's RenderSettings: the scene's fog, kept as the game sets it (nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity;
		public static Color fogColor;
	}
}
