// Stand-in for the Unity engine: what rendering src touches (Renderer, Material, RenderSettings, FogMode); nothing is drawn. Not the engine.
namespace UnityEngine
{
	public enum FogMode { Linear, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		// May be shared with other renderers (set from the prefab file).
		public Material sharedMaterial;
		Material own;

		// This renderer's own material: the first use copies the shared one, so a change reaches no other renderer.
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial = own;
				}
				return own;
			}
			set
			{
				own = value;
				sharedMaterial = value;
			}
		}
	}
}
