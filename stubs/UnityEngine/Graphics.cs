// Stand-in for the Unity engine (vectors, colours, sprites, renderers, Resources): not Unity itself.
// No art ships: Resources.Load gives a blank placeholder sprite named by its path.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			T asset = new T();
			asset.name = path;
			return asset;
		}

		public static void UnloadUnusedAssets() {
		}
	}
}
