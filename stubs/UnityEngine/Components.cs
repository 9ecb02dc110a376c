// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. No physics
// solver and no rendering: bodies move by their velocity, contacts come from the host.
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force));
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;
		public AudioClip clip;

		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// This always treats the camera as orthographic. Unity does so only for orthographic
		/// cameras and otherwise casts a perspective ray.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float aspect = (float)Screen.width / Screen.height;
			var offset = new Vector3((pixel.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (pixel.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public Rigidbody rigidbody;
		public Collider collider;

		public Collision(GameObject other)
		{
			gameObject = other;
			transform = other.transform;
			rigidbody = other.GetComponent<Rigidbody>();
			collider = other.GetComponent<Collider>();
		}
	}
}
