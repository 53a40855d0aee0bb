using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of a component that exists once. Awake makes the first copy the Instance and removes
	/// any later copy; OnDestroy of the Instance clears it again. Subclasses set themselves up in
	/// OnSingletonAwake and clean up in OnSingletonDestroy, which run only for the Instance.
	/// </summary>
	public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T s_instance;

		/// <summary>The live copy, or null when there is none (or it has been destroyed).</summary>
		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					// A subclass of a singleton (Telrorex.UiManager of Framework.UiManager) registers
					// under its base; asked for by its own type, the live copy is looked up.
					s_instance = FindObjectOfType<T>();
				}
				return s_instance == null ? null : s_instance;
			}
		}

		public static bool Exists
		{
			get { return Instance != null; }
		}

		void Awake()
		{
			if (s_instance != null && s_instance != this)
			{
				// A second copy (for example from a reloaded scene) gives way to the first and does
				// not run.
				enabled = false;
				Destroy(this);
				return;
			}
			s_instance = this as T;
			OnSingletonAwake();
		}

		void OnDestroy()
		{
			if (!ReferenceEquals(s_instance, this))
			{
				return;
			}
			OnSingletonDestroy();
			s_instance = null;
		}

		protected virtual void OnSingletonAwake()
		{
		}

		protected virtual void OnSingletonDestroy()
		{
		}
	}
}
