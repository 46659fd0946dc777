// The player's actions, one a line, as the example host and the tests deliver them; # starts a
// comment. There is no physics, so a trigger message is delivered as physics would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries out one text action at a time on the scene that Engine holds: wait steps frames, click
/// fires a button's listeners, enter, stay and exit send an OnTrigger message with a collider, set
/// writes a public field, and show and prefs print state. Objects are looked up by name, and a
/// missing one is reported and its action dropped.
/// </summary>
public static class Host {

	public static void start () {
		Scenes.register ();
		Engine.Load ("Splash");
	}

	static GameObject find (string name) {
		GameObject g = Engine.Find (name);
		if (g == null) {
			Console.WriteLine ("no " + name + " in this scene");
		}
		return g;
	}

	static bool under (Transform t, Transform root) { return t != null && (t == root || under (t.parent, root)); }

	public static void act (string line) {
		// Only the part before the first # is split, and runs of spaces count as one, so "click
		// PLAY  # go" gives click and PLAY; an action missing a word throws
		// IndexOutOfRangeException for the caller to catch.
		string[] w = line.Split ('#') [0].Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		switch (w [0]) {

		case "wait":
			Engine.Run (float.Parse (w [1], CultureInfo.InvariantCulture));
			break;

		case "click":
			click (w [1]);
			break;

		case "enter":
		case "stay":
		case "exit":
			// "stay" becomes OnTriggerStay by raising its first letter.
			trigger ("OnTrigger" + char.ToUpper (w [0] [0]) + w [0].Substring (1), w [1], w [2]);
			break;

		case "set":
			// The value is the rest of the line joined with single spaces, so it may hold spaces.
			set (w [1], w [2], string.Join (" ", w.Skip (3)));
			break;

		case "show":
			show (w [1]);
			break;

		case "prefs":
			Console.WriteLine ("prefs: " + string.Join (" ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)));
			break;

		default:
			Console.WriteLine ("unknown action " + w [0]);
			break;
		}
	}

	static void click (string name) {
		GameObject g = find (name);
		Button b = g?.GetComponent<Button> ();
		if (g == null) {
			return;
		}
		if (b == null || !b.interactable || !g.activeInHierarchy) {
			Console.WriteLine (name + " is not an interactable button");
		} else {
			b.onClick.Invoke ();
		}
	}

	// OTHER's collider is its own or the first one below it, as an opponent's is.
	static void trigger (string message, string name, string other) {
		GameObject g = find (name), o = find (other);
		if (g == null || o == null) {
			return;
		}
		// Colliders are searched in creation order; a hidden other hides its collider too, so a
		// hidden car cannot be met.
		Collider c = Engine.objects.Select (x => x.GetComponent<Collider> ()).FirstOrDefault (x => x != null && under (x.transform, o.transform));
		if (c == null || !g.activeInHierarchy || !c.gameObject.activeInHierarchy) {
			Console.WriteLine (name + " and " + other + " do not meet: one is hidden or has no collider");
		} else {
			g.SendMessage (message, c);
		}
	}

	static void set (string name, string field, string value) {
		GameObject g = find (name);
		if (g == null) {
			return;
		}
		foreach (Component c in g.GetComponents<Component> ()) {
			FieldInfo f = c.GetType ().GetField (field, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) {
				// Only fields are set, not properties; Convert.ChangeType turns "50" into 50f for
				// a float field and throws for text or types it cannot convert.
				f.SetValue (c, Convert.ChangeType (value, f.FieldType, CultureInfo.InvariantCulture));
				return;
			}
		}
		Console.WriteLine (name + " has no field " + field);
	}

	static string text (object v) {
		if (v is Array a) {
			return "[" + string.Join (" ", a.Cast<object> ().Select (text)) + "]";
		}
		return v == null ? "none" : Convert.ToString (v, CultureInfo.InvariantCulture);
	}

	static void show (string name) {
		GameObject g = find (name);
		if (g == null) {
			return;
		}
		Console.WriteLine (name + (g.activeInHierarchy ? " active" : " hidden"));
		foreach (Component c in g.GetComponents<Component> ()) {
			// GetFields without flags also lists public static fields; the filter drops name,
			// declared on Object.
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", c.GetType ().GetFields ().Where (f => f.DeclaringType != typeof (UnityEngine.Object)).Select (f => f.Name + "=" + text (f.GetValue (c)))));
		}
	}
}
