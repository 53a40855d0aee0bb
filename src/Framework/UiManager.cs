using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Places the UI. It holds one panel per ePanel under itself (drawn in ePanel order) and the
	/// windows and dialogs it opened, in order. Requests are queued and run one at a time across
	/// frames: an opened UI is made (its Awake runs) when it is requested, and the next command waits
	/// until it is prepared and open; a closed UI waits for its close animation. Push puts a window
	/// on the window stack and Pop takes it off; Open (and CreateDialog) opens a UI over it, Close
	/// closes one (by default the foremost opened UI, else the top of the stack above the scene's
	/// base screen, what it pushed first) and AllClose every opened UI. Everything made here carries
	/// a tag: Release destroys what carries it, and loading another scene releases everything not
	/// tagged TAG_RESIDENT.
	/// </summary>
	public class UiManager : SingletonBase<UiManager>
	{
		public enum ePanel
		{
			Back,
			MiddleLow,
			Middle,
			MiddleHigh,
			Front,
			Overlay,
		}

		public enum eCommand
		{
			Invalid,
			Push,
			Pop,
			Open,
			Close,
			AllClose,
		}

		/// <summary>
		/// Where a pushed or opened UI is placed. uiRuntimeOption changes only what is drawn behind
		/// it (see CreateDialog).
		/// </summary>
		public class CommandOption
		{
			public ePanel panel = ePanel.Middle;
			public UiRuntimeOption uiRuntimeOption = null;
		}

		/// <summary>What belongs to the scene that is loaded now.</summary>
		public static string TAG_DEFAULT { get { return "default"; } }

		/// <summary>What stays when another scene is loaded.</summary>
		public static string TAG_RESIDENT { get { return "resident"; } }

		private class command_t
		{
			public eCommand command;
			public List<UiHandle> targets;
		}

		private class tagged_t
		{
			public string tag;
			public GameObject obj;
			public bool pooled;
		}

		private UIPanel[] m_panels;
		private readonly List<UiHandle> m_uis = new List<UiHandle>();
		private readonly Queue<command_t> m_commands = new Queue<command_t>();
		private readonly List<tagged_t> m_tagged = new List<tagged_t>();
		private readonly List<UiHandle> m_hidden = new List<UiHandle>();
		private readonly List<Component> m_hiddenParts = new List<Component>();
		private bool m_executing;
		private int m_order;
		private int m_baseFrame = -1;
		/// <summary>An empty object of the loaded scene; when it is gone, another scene has been loaded.</summary>
		private GameObject m_sceneAnchor;

		//============================================
		//		Static API
		//--------------------------------------------

		/// <summary>True while a command is queued or running.</summary>
		public static bool IsExecutingCommand
		{
			get { return Instance != null && (Instance.m_executing || Instance.m_commands.Count > 0); }
		}

		/// <summary>
		/// Push and Open take a prefab and give the new UI's handle (a UiDialogHandle for a dialog);
		/// Pop and Close take the UI's object (or nothing) and give its handle; AllClose gives null.
		/// </summary>
		public static UiHandle CommandReq(eCommand in_command, GameObject in_target = null, CommandOption in_option = null)
		{
			return Instance.command_req(in_command, in_target, in_option);
		}

		public static UiHandle CommandReq(UiWindow in_ui, eCommand in_command)
		{
			return CommandReq(in_command, in_ui != null ? in_ui.gameObject : null, null);
		}

		/// <summary>
		/// Opens a dialog. A null tag is TAG_DEFAULT; in_closCallBack becomes the dialog's onClose.
		/// in_bFadeBlack (dim the screen as it opens) and the wall settings of in_uiRuntimeOption
		/// change only what is drawn behind the dialog, and this build draws nothing.
		/// </summary>
		public static UiDialogHandle CreateDialog(GameObject in_prefab, ePanel in_panel = ePanel.Middle, bool in_bFadeBlack = false,
			string in_tag = null, UiRuntimeOption in_uiRuntimeOption = null, System.Action in_closCallBack = null)
		{
			UiManager manager = Instance;
			UiHandle handle = manager.create(in_prefab, in_tag, in_panel, false, true);
			UiDialogHandle dialog_handle = handle as UiDialogHandle;
			if (dialog_handle == null)
			{
				// The prefab holds a window, not a dialog: it is opened all the same.
				UnityEngine.Debug.LogError("UiManager.CreateDialog: " + in_prefab.name + " is not a dialog");
				manager.enqueue(eCommand.Open, handle);
				return null;
			}
			if (in_closCallBack != null)
			{
				dialog_handle.Instance.onClose = in_closCallBack;
			}
			manager.enqueue(eCommand.Open, handle);
			return dialog_handle;
		}

		/// <summary>The foremost UI (highest panel, then the latest) that is not closing, or null.</summary>
		public static UiHandle GetForefrontUI()
		{
			if (Instance == null)
			{
				return null;
			}
			UiHandle forefront = null;
			foreach (UiHandle handle in Instance.m_uis)
			{
				if (!handle.m_closing && is_before(forefront, handle))
				{
					forefront = handle;
				}
			}
			return forefront;
		}

		/// <summary>Destroys at once every UI and object made here with this tag.</summary>
		public static void Release(string in_tag)
		{
			if (Instance != null)
			{
				Instance.release(tag => tag == in_tag);
			}
		}

		/// <summary>Hides the UIs shown now until Show: their widgets, buttons and colliders are switched off, so that
		/// nothing of them is drawn or touched, while they stay active and their routines run on (a window's routine
		/// may wait for what happens in the scene shown over it).</summary>
		public static void Hide()
		{
			UiManager manager = Instance;
			foreach (UiHandle handle in manager.m_uis)
			{
				if (handle.m_instance != null && handle.m_instance.gameObject.activeSelf)
				{
					foreach (Component part in handle.m_instance.GetComponentsInChildren<Component>())
					{
						if (switch_part(part, false))
						{
							manager.m_hiddenParts.Add(part);
						}
					}
					manager.m_hidden.Add(handle);
				}
			}
		}

		/// <summary>Shows again the UIs that Hide hid.</summary>
		public static void Show()
		{
			UiManager manager = Instance;
			foreach (Component part in manager.m_hiddenParts)
			{
				if (part != null)
				{
					switch_part(part, true);
				}
			}
			manager.m_hiddenParts.Clear();
			manager.m_hidden.Clear();
		}

		/// <summary>Switches a widget, button or collider on or off; false when the part is none of them or already so.</summary>
		private static bool switch_part(Component in_part, bool in_on)
		{
			if (in_part is UIWidget widget && widget.enabled != in_on)
			{
				widget.enabled = in_on;
				return true;
			}
			if (in_part is UIButtonColor button && button.enabled != in_on)
			{
				button.enabled = in_on;
				return true;
			}
			if (in_part is Collider collider && collider.enabled != in_on)
			{
				collider.enabled = in_on;
				return true;
			}
			return false;
		}

		//============================================
		//		Public Function
		//--------------------------------------------

		public UIPanel GetPanel(ePanel in_panel)
		{
			return m_panels[(int)in_panel];
		}

		/// <summary>The panel that in_obj is placed under; false (and Middle) when it is under none.</summary>
		public bool TryGetAutoPanel(GameObject in_obj, out ePanel out_panel)
		{
			for (Transform t = in_obj != null ? in_obj.transform : null; t != null; t = t.parent)
			{
				for (int i = 0; i < m_panels.Length; ++i)
				{
					if (m_panels[i] != null && t == m_panels[i].transform)
					{
						out_panel = (ePanel)i;
						return true;
					}
				}
			}
			out_panel = ePanel.Middle;
			return false;
		}

		/// <summary>A copy of the prefab under in_parent (at the scene root when null), or null without a prefab.</summary>
		public GameObject Instantiate(GameObject in_prefab, string in_tag = null, Transform in_parent = null)
		{
			if (in_prefab == null)
			{
				return null;
			}
			check_scene();
			GameObject obj = UnityEngine.Object.Instantiate(in_prefab, in_parent);
			if (in_parent != null)
			{
				layerCheck(in_parent.gameObject, obj);
			}
			m_tagged.Add(new tagged_t { tag = in_tag ?? TAG_DEFAULT, obj = obj });
			return obj;
		}

		public GameObject Instantiate(GameObject in_prefab, string in_tag, ePanel in_panel)
		{
			return Instantiate(in_prefab, in_tag, GetPanel(in_panel).transform);
		}

		/// <summary>Loads the prefab by its path (see ResourceLoader) and places a copy; null when there is none.</summary>
		public GameObject Instantiate(string in_path, string in_tag, Transform in_parent)
		{
			return Instantiate(ResourceLoader.Load<GameObject>(in_path), in_tag, in_parent);
		}

		public GameObject Instantiate(string in_path, string in_tag, ePanel in_panel)
		{
			return Instantiate(ResourceLoader.Load<GameObject>(in_path), in_tag, GetPanel(in_panel).transform);
		}

		/// <summary>Takes a copy of the prefab from the pool (see PoolManager) and places it on the panel.</summary>
		public GameObject InstantiateByPool(GameObject in_prefab, string in_tag, ePanel in_panel = ePanel.Middle)
		{
			check_scene();
			Transform parent = GetPanel(in_panel).transform;
			GameObject obj = PoolManager.PopInstance(in_prefab, parent, PoolManager.ePOOL_TYPE.NGUI);
			layerCheck(parent.gameObject, obj);
			m_tagged.Add(new tagged_t { tag = in_tag ?? TAG_DEFAULT, obj = obj, pooled = true });
			return obj;
		}

		//============================================
		//		Overridable
		//--------------------------------------------

		/// <summary>Puts an object placed under parent on parent's layer when that is a UI layer.</summary>
		protected virtual void layerCheck(GameObject parent, GameObject target)
		{
			if (isUILayer(parent.layer) && target.layer != parent.layer)
			{
				Utility.ChangeLayerRecursively(target.transform, parent.layer);
			}
		}

		protected virtual bool isUILayer(int layer)
		{
			return (getUILayerMask() & (1 << layer)) != 0;
		}

		/// <summary>The layers the UI is drawn on, as a bit mask: by default the manager's own layer.</summary>
		protected virtual int getUILayerMask()
		{
			return 1 << gameObject.layer;
		}

		//============================================
		//		Singleton
		//--------------------------------------------

		protected override void OnSingletonAwake()
		{
			System.Array kinds = System.Enum.GetValues(typeof(ePanel));
			m_panels = new UIPanel[kinds.Length];
			foreach (ePanel kind in kinds)
			{
				GameObject obj = new GameObject("Panel" + kind);
				obj.layer = gameObject.layer;
				obj.transform.SetParent(transform, false);
				UIPanel panel = obj.AddComponent<UIPanel>();
				panel.depth = (int)kind;
				m_panels[(int)kind] = panel;
			}
			m_sceneAnchor = new GameObject("UiManagerSceneAnchor");
		}

		protected override void OnSingletonDestroy()
		{
			foreach (UiHandle handle in m_uis)
			{
				handle.m_closed = true;
			}
			m_uis.Clear();
			m_commands.Clear();
		}

		void LateUpdate()
		{
			check_scene();
		}

		/// <summary>A level has been loaded: the UIs of the scene that went go before anything of theirs runs again.</summary>
		void OnLevelWasLoaded(int in_level)
		{
			check_scene();
		}

		//============================================
		//		Internal
		//--------------------------------------------

		/// <summary>A UI made here is gone (closed, released or destroyed with its scene).</summary>
		internal static void on_ui_destroyed(UiHandle in_handle)
		{
			in_handle.m_closed = true;
			if (Instance != null)
			{
				Instance.m_uis.Remove(in_handle);
			}
		}

		private UiHandle command_req(eCommand in_command, GameObject in_target, CommandOption in_option)
		{
			switch (in_command)
			{
			case eCommand.Push:
			case eCommand.Open:
				{
					if (in_target == null)
					{
						return null;
					}
					UiHandle handle = create(in_target, null, in_option != null ? in_option.panel : ePanel.Middle,
						in_command == eCommand.Push, false);
					enqueue(in_command, handle);
					return handle;
				}

			case eCommand.Pop:
			case eCommand.Close:
				{
					UiHandle handle = in_target != null ? find(in_target) : top(in_command == eCommand.Close);
					if (handle != null && !handle.m_closing)
					{
						handle.m_closing = true;
						enqueue(in_command, handle);
					}
					return handle;
				}

			case eCommand.AllClose:
				{
					List<UiHandle> targets = new List<UiHandle>();
					foreach (UiHandle handle in m_uis)
					{
						if (!handle.m_pushed && !handle.m_closing)
						{
							handle.m_closing = true;
							targets.Add(handle);
						}
					}
					m_commands.Enqueue(new command_t { command = in_command, targets = targets });
					run();
					return null;
				}
			}
			return null;
		}

		/// <summary>Makes the UI now, so that its handle has an Instance at once; opening is queued by the caller.</summary>
		private UiHandle create(GameObject in_prefab, string in_tag, ePanel in_panel, bool in_pushed, bool in_dialog)
		{
			check_scene();
			Transform parent = GetPanel(in_panel).transform;
			GameObject obj = UnityEngine.Object.Instantiate(in_prefab, parent);
			layerCheck(parent.gameObject, obj);

			UiWindow ui = obj.GetComponent<UiWindow>();
			if (ui == null)
			{
				// A prefab without a UI script is opened as a plain dialog or window.
				ui = in_dialog ? obj.AddComponent<UiDialog>() : obj.AddComponent<UiWindow>();
			}

			UiHandle handle = ui is UiDialog ? (UiHandle)new UiDialogHandle() : new UiWindowHandle();
			handle.m_instance = ui;
			handle.m_panel = in_panel;
			handle.m_tag = in_tag ?? TAG_DEFAULT;
			handle.m_pushed = in_pushed;
			if (in_pushed)
			{
				// What is pushed onto an empty stack, and in that frame, is the scene's base screen.
				if (!m_uis.Exists(h => h.m_pushed && !h.m_closing))
				{
					m_baseFrame = Time.frameCount;
				}
				handle.m_base = m_baseFrame == Time.frameCount;
			}
			handle.m_order = ++m_order;
			ui.handle = handle;
			m_uis.Add(handle);

			if (!obj.activeSelf)
			{
				obj.SetActive(true);
			}
			return handle;
		}

		private void enqueue(eCommand in_command, UiHandle in_target)
		{
			m_commands.Enqueue(new command_t { command = in_command, targets = new List<UiHandle> { in_target } });
			run();
		}

		private void run()
		{
			if (!m_executing)
			{
				m_executing = true;
				StartCoroutine(process());
			}
		}

		private IEnumerator process()
		{
			while (m_commands.Count > 0)
			{
				command_t command = m_commands.Peek();
				if (command.command == eCommand.Push || command.command == eCommand.Open)
				{
					UiHandle handle = command.targets[0];
					if (!handle.m_closed && handle.m_instance != null)
					{
						if (!(handle is UiDialogHandle))
						{
							// The window it covers goes to sleep.
							send_to_top_window("OnUiWindowSleep", handle);
						}
						yield return handle.m_instance.open_routine();
					}
				}
				else
				{
					bool window_closed = command.targets.Exists(h => !(h is UiDialogHandle));
					yield return close(command.targets);
					if (window_closed)
					{
						// The window below becomes the top again and wakes.
						send_to_top_window("OnUiWindowWake", null);
					}
				}
				m_commands.Dequeue();
			}
			m_executing = false;
		}

		/// <summary>Closes the UIs together and waits until all are gone.</summary>
		private IEnumerator close(List<UiHandle> in_targets)
		{
			List<Coroutine> routines = new List<Coroutine>();
			foreach (UiHandle handle in in_targets)
			{
				if (!handle.m_closed && handle.m_instance != null)
				{
					routines.Add(StartCoroutine(handle.m_instance.close_routine()));
				}
			}
			foreach (Coroutine routine in routines)
			{
				yield return routine;
			}
			foreach (UiHandle handle in in_targets)
			{
				handle.m_closed = true;
				m_uis.Remove(handle);
				m_hidden.Remove(handle);
			}
		}

		/// <summary>The UI whose object is in_obj or holds it.</summary>
		private UiHandle find(GameObject in_obj)
		{
			for (Transform t = in_obj.transform; t != null; t = t.parent)
			{
				foreach (UiHandle handle in m_uis)
				{
					if (handle.m_instance != null && handle.m_instance.gameObject == t.gameObject)
					{
						return handle;
					}
				}
			}
			return null;
		}

		/// <summary>The foremost opened UI (in_opened and there is one), else the top of the window stack (for in_opened, above
		/// the scene's base screen).</summary>
		private UiHandle top(bool in_opened)
		{
			UiHandle opened = null;
			UiHandle pushed = null;
			foreach (UiHandle handle in m_uis)
			{
				if (handle.m_closing)
				{
					continue;
				}
				if (handle.m_pushed)
				{
					if (!(in_opened && handle.m_base) && is_before(pushed, handle))
					{
						pushed = handle;
					}
				}
				else if (is_before(opened, handle))
				{
					opened = handle;
				}
			}
			return (in_opened && opened != null) ? opened : pushed;
		}

		/// <summary>Sends in_message to the foremost window (not a dialog) other than in_except.</summary>
		private void send_to_top_window(string in_message, UiHandle in_except)
		{
			UiHandle top_window = null;
			foreach (UiHandle handle in m_uis)
			{
				if (!(handle is UiDialogHandle) && !handle.m_closing && handle != in_except && handle.m_instance != null && is_before(top_window, handle))
				{
					top_window = handle;
				}
			}
			if (top_window != null)
			{
				top_window.m_instance.gameObject.SendMessage(in_message, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>Whether b is drawn in front of a (a null a is behind everything).</summary>
		private static bool is_before(UiHandle a, UiHandle b)
		{
			return a == null || b.m_panel > a.m_panel || (b.m_panel == a.m_panel && b.m_order > a.m_order);
		}

		/// <summary>Another scene has been loaded when the anchor is gone: what is not resident goes.</summary>
		private void check_scene()
		{
			if (m_sceneAnchor != null)
			{
				return;
			}
			release(tag => tag != TAG_RESIDENT);
			m_sceneAnchor = new GameObject("UiManagerSceneAnchor");
		}

		private void release(System.Predicate<string> in_match)
		{
			foreach (UiHandle handle in m_uis.ToArray())
			{
				if (in_match(handle.m_tag))
				{
					handle.m_closing = true;
					handle.m_closed = true;
					m_uis.Remove(handle);
					m_hidden.Remove(handle);
					if (handle.m_instance != null)
					{
						// Off at once: it goes at the frame's end and runs no more before.
						handle.m_instance.gameObject.SetActive(false);
						Destroy(handle.m_instance.gameObject);
					}
				}
			}
			foreach (tagged_t tagged in m_tagged.ToArray())
			{
				if (tagged.obj == null)
				{
					m_tagged.Remove(tagged);
				}
				else if (in_match(tagged.tag))
				{
					m_tagged.Remove(tagged);
					if (!tagged.pooled)
					{
						tagged.obj.SetActive(false);
						Destroy(tagged.obj);
					}
					else
					{
						// Back to the pool (a copy given back already stays idle; one the pool has forgotten, as
						// ClearAll does at a puzzle's end, is destroyed).
						GameObject obj = tagged.obj;
						PoolManager.SafePushInstance(ref obj);
					}
				}
			}
		}
	}
}
