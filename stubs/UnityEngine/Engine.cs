// Stand-in for the Unity engine's player loop. Not Unity's API: the host registers its levels,
// runs frames and reads the level's objects (inactive ones too) through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static int pendingLevel = -1, frameCount;
		static bool inFrame;
		static float physicsTime;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public float until;
			public int frame;
			public bool done;
		}

		public static void AddLevel(string name, Action build) => levels.Add((name, build));

		public static void Frame(float seconds)
		{
			inFrame = true;
			frameCount++;
			for (bool woke = true; woke;)
			{
				woke = false;
				foreach (var component in Live().Where(c => !c.awoken))
				{
					component.awoken = woke = true;
					Call(component, "Awake");
				}
			}
			foreach (var component in Live().Where(c => c.awoken && !c.started))
			{
				component.started = true;
				Call(component, "Start");
			}

			Time.deltaTime = Math.Min(seconds, Time.maximumDeltaTime) * Time.timeScale;
			Time.time += Time.deltaTime;
			physicsTime += Time.deltaTime;
			for (int step = 0; step < 10 && physicsTime >= Time.fixedDeltaTime; step++)
			{
				physicsTime -= Time.fixedDeltaTime;
				Send("FixedUpdate");
				foreach (var body in Live().OfType<Rigidbody>())
					body.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			Send("Update");

			foreach (var routine in routines.ToArray())
				if (!routine.done && routine.frame < frameCount && Time.time + 1e-5f >= routine.until)
					Step(routine);

			Input.keysUp.Clear();
			Input.touches = new Touch[0];
			foreach (var o in objects.ToArray())
				if (doomed.Any(o.IsUnder))
					Remove(o);
			doomed.Clear();
			routines.RemoveAll(r => r.done || r.owner.destroyed);
			inFrame = false;
			if (pendingLevel >= 0)
				LoadLevel(pendingLevel);
		}

		// At the end of the frame, or at once when called between frames.
		internal static void LoadLevel(int index)
		{
			pendingLevel = index;
			if (inFrame)
				return;
			pendingLevel = -1;
			foreach (var o in objects.ToArray())
				Remove(o);
			routines.Clear();
			doomed.Clear();
			Application.loadedLevel = index;
			levels[index].build();
		}

		static void Remove(GameObject o)
		{
			o.destroyed = o.transform.destroyed = true;
			foreach (var component in o.components)
				component.destroyed = true;
			objects.Remove(o);
		}

		static IEnumerable<Component> Live() =>
			objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray());

		static void Send(string message)
		{
			// Update and FixedUpdate reach every started behaviour here, even one whose enabled is
			// false. Unity skips disabled behaviours.
			foreach (var component in Live().Where(c => c.started))
				Call(component, message);
		}

		internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, name = name, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			routine.frame = frameCount;
			// Any yielded value other than WaitForSeconds, such as a WWW, resumes the routine on
			// the next frame. Unity waits for a yielded WWW to finish.
			if (!routine.steps.MoveNext())
				routine.done = true;
			else
				routine.until = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		// Calls a message by name, whatever its access, with the value where it takes one.
		internal static object Call(Component component, string methodName, object value = null)
		{
			var method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (method == null)
				return null;
			try
			{
				return method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}
