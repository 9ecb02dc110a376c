// Stand-in for the Unity engine (UnityEngine): the static services the scripts call. Settings live
// in memory for the run; WWW sends a real HTTP GET; casts test axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) =>
			Cast(ray.origin, ray.direction, 0, out hit, maxDistance, layerMask);

		/// <summary>
		/// This overload and SphereCast below test every layer (-1), whereas Unity's defaults leave
		/// out the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) =>
			Cast(origin, direction, 0, out hit, float.PositiveInfinity, -1);

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance) =>
			Cast(origin, direction, radius, out hit, maxDistance, -1);

		// Each enabled collider is the box at its object's position with sides = localScale, grown
		// by the radius; a box that holds the origin is passed over; the nearest hit wins.
		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			direction = direction / direction.magnitude;
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
				foreach (var collider in o.GetComponents<Collider>().Where(c => c.enabled))
				{
					float near = float.NegativeInfinity, far = float.PositiveInfinity;
					bool inside = true;
					for (int axis = 0; axis < 3; axis++)
					{
						float half = Math.Abs(o.transform.localScale[axis]) / 2 + radius;
						float low = o.transform.position[axis] - half, high = o.transform.position[axis] + half;
						float start = origin[axis], step = direction[axis];
						inside &= start >= low && start <= high;
						if (step == 0)
						{
							if (start < low || start > high)
								near = float.PositiveInfinity;
							continue;
						}
						float t1 = (low - start) / step, t2 = (high - start) / step;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (inside || near > far || near < 0 || near > maxDistance || hit.collider != null && near >= hit.distance)
						continue;
					hit = new RaycastHit { point = origin + direction * near, collider = collider, distance = near };
				}
			return hit.collider != null;
		}
	}

	public static class Mathf
	{
		// Critically damped spring over Time.deltaTime; it reaches the target without passing it.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float deltaTime = Time.deltaTime;
			if (deltaTime <= 0)
				return current;
			float omega = 2 / Math.Max(0.0001f, smoothTime), x = omega * deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float output = target + (change + temp) * decay;
			if (target - current > 0 == output > target)
			{
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// These are plain fields the host sets; in Unity time and deltaTime are read-only and
		/// advanced by the engine each frame.
		/// </summary>
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1 / 3f;
	}

	public static class Application
	{
		/// <summary>
		/// This starts true whatever runs the code, while Unity reports true only inside the
		/// Editor.
		/// </summary>
		public static bool isEditor = true;
		public static int loadedLevel;
		public static int levelCount => Engine.levels.Count;

		public static void LoadLevel(int index) => Engine.LoadLevel(index);
		public static void LoadLevel(string name) => Engine.LoadLevel(Engine.levels.FindIndex(level => level.name == name));
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		// Keys the host released; each reads as up for one frame.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

		public static int GetInt(string key) => saved.TryGetValue(key, out var value) && value is int number ? number : 0;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static string GetString(string key) => saved.TryGetValue(key, out var value) && value is string text ? text : "";
		public static void SetString(string key, string value) => saved[key] = value;
		public static bool HasKey(string key) => saved.ContainsKey(key);
		public static void DeleteAll() => saved.Clear();
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480 here, unlike Unity, where width and height report the
		/// actual screen or window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		// A Material named after the file found at Resources/path.* beside the program, else null.
		public static Object Load(string path)
		{
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new Material(Path.GetFileNameWithoutExtension(file));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public string text;
		public string error;
		public bool isDone;

		// The GET is sent at once and waited for; error stays null when it worked.
		public WWW(string url)
		{
			try
			{
				var response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
