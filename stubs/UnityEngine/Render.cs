// Stand-in for Unity's rendering components (UnityEngine): they keep their settings for the
// scripts to read and change; nothing is rendered.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material(Shader.Find("Diffuse"));
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera cam = go.camera;
					if (go.CompareTag("MainCamera") && cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>A screen point (pixels, z in units in front of the camera) in world space, for a perspective view.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * position.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
