// Engine stand-in (UnityEngine): what a host program or a test calls to play the engine's part: a fresh world,
// frames on the virtual clock, scene builders, the prefab table, taps, the Back key and the app sent away.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>The virtual time one frame takes (the phone's 30 frames a second).</summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>A fresh world: all objects gone (resident ones too), clock at 0, input clear, PlayerPrefs loaded from
		/// the folder, Application.persistentDataPath set to it. Registered scenes and prefabs stay registered.</summary>
		public static void Reset(string persistentDataPath)
		{
			World.Reset();
			Resources.Reset();
			Application.Reset(persistentDataPath);
			PlayerPrefs.Load();
			SystemInfo.Reset();
			Social.Reset();
			Random.InitState(0);
			GUI.Reset();
		}

		public static void Frame() { World.Frame(FrameTime); }

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Runs frames until done() is true (checked before each frame); false if maxFrames ran out first.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 20000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Frame();
			}
			return done();
		}

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool QuitRequested { get { return Application.s_quit; } }

		/// <summary>The addresses the game asked Application.OpenURL to open, in order.</summary>
		public static IReadOnlyList<string> OpenedUrls { get { return Application.s_openedUrls; } }

		public static void RegisterScene(string name, Action builder) { World.sceneBuilders[name] = builder; }

		/// <summary>An asset whose file name (no folder, no extension) is assetName becomes a placeholder carrying these components.</summary>
		public static void RegisterPrefab(string assetName, params Type[] components) { Resources.prefabTable[assetName] = components; }

		/// <summary>The clip (state) of that name, wherever an animator plays it, sends the function to the animator's object
		/// (SendMessage) when its normalized time passes normalizedTime (0 at its start, 1 at its end).</summary>
		public static void RegisterAnimationEvent(string state, float normalizedTime, string function)
		{
			if (!Animator.s_events.TryGetValue(state, out var events)) Animator.s_events[state] = events = new List<(float, string)>();
			events.Add((normalizedTime, function));
		}

		/// <summary>The placeholder prefab for an asset path (cached; an asset, not in the scene: Instantiate copies it in).</summary>
		public static GameObject Placeholder(string path) { return Resources.Placeholder(path); }

		/// <summary>Gives each empty serialized field of go's components a blank value, as prefab data would: a blank
		/// child carrying the component for component and GameObject fields (three levels deep), "" for strings,
		/// empty arrays and lists.</summary>
		public static void FillSerializedFields(GameObject go) { Cloner.Fill(go, 0); }

		/// <summary>Presses the mouse button / first touch during the next frame and releases it the frame after, when
		/// the object's scripts get OnClick (if it is still active). As on the phone, an inactive object, or one whose colliders are all
		/// disabled, cannot be tapped (a warning says so).</summary>
		public static void Tap(GameObject go) { TapObject(go); }

		/// <summary>Taps the first active object of that name, in tree order; false if there is none or it cannot be tapped.</summary>
		public static bool Tap(string name)
		{
			foreach (GameObject go in World.ActiveObjects())
			{
				if (go.name == name) return TapObject(go);
			}
			return false;
		}

		static bool TapObject(GameObject go)
		{
			bool hasCollider = false, colliderOn = false;
			if (go)
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c is Collider col) { hasCollider = true; colliderOn |= col.enabled; }
					else if (c is Collider2D col2) { hasCollider = true; colliderOn |= col2.enabled; }
				}
			}
			if (!go || !go.activeInHierarchy || (hasCollider && !colliderOn))
			{
				Debug.LogWarning("Tap: " + (go ? go.name : "null") + (go && go.activeInHierarchy ? " has its colliders disabled" : " is not active"));
				return false;
			}
			// The click comes when the finger lifts, if the object is still there to take it.
			Input.QueueStroke(new[] { new Vector3(Screen.width / 2f, Screen.height / 2f, 0f) }, () =>
			{
				if (go && go.activeInHierarchy) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			});
			return true;
		}

		/// <summary>A finger put down at the first screen position, moved one position a frame and lifted after the last.</summary>
		public static void Drag(params Vector2[] screenPositions)
		{
			Vector3[] points = new Vector3[screenPositions.Length];
			for (int i = 0; i < points.Length; i++) points[i] = screenPositions[i];
			Input.QueueStroke(points);
		}

		/// <summary>What the scripts' OnGUI drew in the last frame: label texts, and button texts in [ ].</summary>
		public static IReadOnlyList<string> GuiItems { get { return GUI.s_drawn; } }

		/// <summary>The immediate-mode button with that text, if the last frame drew one, reports a press in the next
		/// frame; false if there is none.</summary>
		public static bool PressGuiButton(string text)
		{
			if (!GUI.s_drawn.Contains("[" + text + "]")) return false;
			GUI.s_pressed.Add(text);
			return true;
		}

		/// <summary>A finger is on the screen, or a stroke that Tap or Drag gave has yet to begin.</summary>
		public static bool Touching { get { return Input.touching; } }

		/// <summary>Input.GetKeyDown(KeyCode.Escape) is true during the next frame.</summary>
		public static void PressBack() { Input.QueueBack(); }

		/// <summary>The phone puts another app in front, then the game again (no frame runs meanwhile): every active object's
		/// scripts get OnApplicationFocus(false) and OnApplicationPause(true), then OnApplicationPause(false) and
		/// OnApplicationFocus(true).</summary>
		public static void Away()
		{
			foreach ((string message, bool value) in new[] { ("OnApplicationFocus", false), ("OnApplicationPause", true), ("OnApplicationPause", false), ("OnApplicationFocus", true) })
			{
				foreach (GameObject go in new List<GameObject>(World.ActiveObjects()))
				{
					if (go) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/// <summary>The objects active in the scene, in tree order (roots in creation order, children by sibling index).</summary>
		public static IEnumerable<GameObject> ActiveObjects() { return World.ActiveObjects(); }
	}
}
