// The typed commands: each stands in for what the engine, NGUI or a player's hand would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Run turns one typed line into one action and answers null when it worked, or a text: a reading
/// for time, prefs, show or get, or a message naming the object, collider or command that stopped
/// it. Each object check in Run runs before its action, so a failed check leaves the level
/// untouched.
/// </summary>
public static class Commands
{
	// Pairs that overlap after `enter`: each gets OnTriggerStay before every frame of a wait.
	static readonly List<(GameObject a, GameObject b)> overlaps = new List<(GameObject, GameObject)>();

	/// <summary>
	/// This lookup includes inactive objects, unlike GameObject.Find, so show, open and get can
	/// reach hidden panels. When names repeat, the first object created wins.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public static string Run(string line)
	{
		// Text after '#' is dropped and runs of spaces collapse, so "wait 0.5   # settle" gives
		// ["wait", "0.5"]. A blank or comment-only line answers null.
		var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return null;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "wait":
				// Seconds become whole 60 Hz frames: "wait 0.5" runs 30 frames of 1/60 s, and
				// "wait 0.001" rounds to 0 and runs none.
				for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0; frames--)
				{
					// Object's bool conversion is false once an object is destroyed, so pairs that
					// lost a side, for example by a level load, drop out here.
					overlaps.RemoveAll(pair => !pair.a || !pair.b);
					// A pair whose side is inactive or has its collider off gets no OnTriggerStay,
					// but it is kept, so the stay messages resume when both are live again.
					foreach (var (a, b) in overlaps.ToArray())
						if (Touching(a, b))
						{
							a.SendMessage("OnTriggerStay", b.GetComponent<Collider>());
							b.SendMessage("OnTriggerStay", a.GetComponent<Collider>());
						}
					// OnTriggerStay is sent before the frame runs, so scripts see the overlap in
					// that frame's Update.
					Engine.Frame(1 / 60f);
				}
				return null;
			case "key":
				// Engine clears keysUp at the end of each frame, so the key is seen by exactly the
				// next frame. An unknown key name throws, and Program prints the error.
				Input.keysUp.Add(Enum.Parse<KeyCode>(words[1]));
				return null;
			case "mouse":
				Application.isEditor = true;
				// The mouse position persists across frames.
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				return null;
			case "touch":
				Application.isEditor = false;
				// The touch lasts one frame: Engine resets Input.touches to an empty array after
				// Update.
				Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began } };
				return null;
			case "focus":
				// The snapshot of objects that are active now keeps handlers that activate or
				// deactivate objects from changing who gets the message.
				foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
					o.SendMessage("OnApplicationFocus", bool.Parse(words[1]));
				return null;
			case "pref":
				// A whole number is stored as an int, and anything else as a string made of all
				// remaining words. For example, "pref music 1" stores int 1, and "pref name A B"
				// stores "A B".
				if (int.TryParse(words[2], out int number))
					PlayerPrefs.SetInt(words[1], number);
				else
					PlayerPrefs.SetString(words[1], string.Join(" ", words.Skip(2)));
				return null;
			case "load":
				// Indexes follow Levels.Register: 0 is MainMenu, 1 is Stage1 and 2 is Stage2.
				Application.LoadLevel(int.Parse(words[1]));
				return null;
			case "time":
				return $"timeScale {Time.timeScale} fixedDeltaTime {Time.fixedDeltaTime} time {Time.time} loadedLevel {Application.loadedLevel}";
			case "prefs":
				return string.Join("\n", PlayerPrefs.saved.Select(pref => pref.Key + " = " + pref.Value));
			case "show":
				// Present answers first, so Show and Open only ever get an existing object.
				return Present(rest) ?? Show(Find(rest));
			case "open":
				return Present(rest) ?? Open(Find(rest));
			case "get":
				// The last word is Component.member and everything between is the object name. For
				// example, "get Main Camera Camera.orthographicSize" splits into "Main Camera" and
				// "Camera.orthographicSize".
				string name = string.Join(" ", words.Skip(1).SkipLast(1));
				return Present(name) ?? Get(Find(name), words.Last());
			case "click":
				// Click and move also require the object to be active in the hierarchy, since a
				// hidden button or paddle should not respond.
				return Active(rest) ?? Click(Find(rest));
			case "move":
				name = string.Join(" ", words.Skip(1).SkipLast(2));
				// The last two words are x and y, and any words before them form the name.
				return Active(name) ?? Move(Find(name), Number(words[^2]), Number(words[^1]));
			case "hit":
			case "enter":
			case "exit":
				// Both names are single words here, and both need an active object with an enabled
				// collider before either side gets a message.
				return Contact(words[1]) ?? Contact(words[2]) ?? MakeContact(words[0], Find(words[1]), Find(words[2]));
			default:
				return "unknown command: " + words[0];
		}
	}

	static string Present(string name) => Find(name) == null ? "no object " + name : null;

	/// <summary>
	/// Present is checked first, so a missing object is reported as missing and never reaches
	/// Find(name).activeInHierarchy.
	/// </summary>
	static string Active(string name) => Present(name) ?? (Find(name).activeInHierarchy ? null : name + " is inactive");

	static string Contact(string name)
	{
		var collider = Find(name) == null ? null : Find(name).GetComponent<Collider>();
		// The Active check takes priority over the collider message.
		return Active(name) ?? (collider != null && collider.enabled ? null : name + " has no collider on");
	}

	/// <summary>
	/// This is checked only for pairs recorded by enter, whose colliders existed at that time.
	/// </summary>
	static bool Touching(GameObject a, GameObject b) =>
		a.activeInHierarchy && b.activeInHierarchy && a.GetComponent<Collider>().enabled && b.GetComponent<Collider>().enabled;

	static string MakeContact(string how, GameObject a, GameObject b)
	{
		if (how == "hit")
		{
			// A hit records no pair, so it sends one OnCollisionEnter to each side and nothing
			// after.
			a.SendMessage("OnCollisionEnter", new Collision(b));
			b.SendMessage("OnCollisionEnter", new Collision(a));
			return null;
		}
		// Both orders are removed, so "exit B A" ends "enter A B", and a repeated enter leaves a
		// single pair.
		overlaps.RemoveAll(pair => pair == (a, b) || pair == (b, a));
		if (how == "enter")
			overlaps.Add((a, b));
		string message = how == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
		a.SendMessage(message, b.GetComponent<Collider>());
		b.SendMessage(message, a.GetComponent<Collider>());
		return null;
	}

	static string Click(GameObject o)
	{
		// Press down, release, then click, in the order a real tap produces.
		o.SendMessage("OnPress", true);
		o.SendMessage("OnPress", false);
		o.SendMessage("OnClick");
		return null;
	}

	static string Move(GameObject o, float x, float y)
	{
		// Only x and y change. The z value, such as the paddles' -5.83, is kept.
		o.transform.position = new Vector3(x, y, o.transform.position.z);
		return null;
	}

	static string Open(GameObject o)
	{
		o.SetActive(true);
		return null;
	}

	static string Show(GameObject o)
	{
		var t = o.transform;
		var parts = new List<string> { o.name, "active " + o.activeInHierarchy, "position " + t.position, "rotation " + t.eulerAngles, "scale " + t.localScale };
		foreach (var c in o.GetComponents<Component>())
			parts.Add(c switch
			{
				Rigidbody body => "velocity " + body.velocity,
				UILabel label => "text \"" + label.text + "\"",
				UIToggle toggle => "toggle " + toggle.value,
				AudioSource audio => "mute " + audio.mute + ", clip " + Format(audio.clip),
				Renderer renderer => "renderer " + (renderer.enabled ? "on" : "off") + ", material " + Format(renderer.material),
				Collider collider => "collider " + (collider.enabled ? "on" : "off"),
				HUDText hud => "HUDText [" + string.Join(", ", hud.entries) + "]",
				_ => null
			});
		// Components without a case map to null and are dropped here.
		return string.Join(", ", parts.Where(part => part != null));
	}

	static string Get(GameObject o, string member)
	{
		var path = member.Split('.');
		// Only the first two dotted parts are used, matched against the first component whose
		// class name equals path[0]. A member with no dot throws, and Program prints the error.
		var component = o.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == path[0]);
		var field = component?.GetType().GetField(path[1]);
		var property = component?.GetType().GetProperty(path[1]);
		if (field == null && property == null)
			return o.name + " has no " + member;
		// When both exist, a public field wins over a property of the same name.
		return member + " = " + Format(field != null ? field.GetValue(component) : property.GetValue(component));
	}

	/// <summary>
	/// Unity objects print their name, or "null" once destroyed. Strings are matched before
	/// IEnumerable, since a string is also a character sequence. Numbers use the invariant culture,
	/// so 0.5f prints "0.5".
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "null",
		UnityEngine.Object o => o ? o.name : "null",
		string text => "\"" + text + "\"",
		IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
		IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
		_ => value.ToString()
	};
}
