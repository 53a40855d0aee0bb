// Engine stand-in (UnityEngine): Animator and ParticleSystem as plain state holders; nothing is animated or drawn.
// The animator keeps its parameters and a current "clip": Play, SetTrigger and SetBool(name, true) start one that
// is named after them and runs from normalizedTime 0 to 1 in ClipFrames frames (times speed, on the scaled or unscaled
// clock by updateMode). The controller's states are not known here: once a started clip has ended, the animator
// stands in whatever state comes next, so IsName/IsTag answer true for any name, and code that waits for an
// animation to reach a state or to end goes on. As the engine's, a clip started by Play, SetTrigger or SetBool is the
// current state only from the animator's next update: until then the state before it is reported (by its own name). A clip's animation events (engine data: EngineHost.RegisterAnimationEvent)
// are sent to the animator's object (SendMessage) when the clip's time passes theirs.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

	public struct AnimatorStateInfo
	{
		internal string m_name;
		internal float m_normalizedTime;
		internal bool m_anyState;

		public float normalizedTime { get { return m_normalizedTime; } }
		public float length { get { return Animator.ClipFrames * EngineHost.FrameTime; } }
		public bool loop { get { return false; } }
		public int fullPathHash { get { return Animator.StringToHash(m_name ?? ""); } }
		public int shortNameHash { get { return fullPathHash; } }
		public bool IsName(string name) { return m_anyState || name == m_name; }
		public bool IsTag(string tag) { return m_anyState || tag == m_name; }
	}

	public class Animator : Behaviour
	{
		internal const int ClipFrames = 4;

		[SerializeField] string m_state;
		[SerializeField] float m_clipTime;
		[SerializeField] bool m_cued;
		// The state before the last cue, reported until the animator has updated since it.
		[SerializeField] bool m_fresh;
		[SerializeField] string m_prevState;
		[SerializeField] float m_prevClipTime;
		readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = 17;
				foreach (char ch in name) h = h * 31 + ch;
				return h;
			}
		}

		void Cue(string state, float normalizedTime)
		{
			if (!m_fresh)
			{
				m_fresh = true;
				m_prevState = m_state;
				m_prevClipTime = m_clipTime;
			}
			m_state = state;
			m_cued = true;
			m_clipTime = normalizedTime * ClipFrames * EngineHost.FrameTime;
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Cue(stateName, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Cue(m_state, normalizedTime); }

		public void SetTrigger(string name) { m_params[name] = true; Cue(name, 0f); }
		public void ResetTrigger(string name) { m_params.Remove(name); }
		public void SetBool(string name, bool value) { m_params[name] = value; if (value) Cue(name, 0f); }
		public bool GetBool(string name) { return m_params.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_params[name] = value; }
		public int GetInteger(string name) { return m_params.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_params[name] = value; }
		public float GetFloat(string name) { return m_params.TryGetValue(name, out object v) && v is float f ? f : 0f; }

		public bool IsInTransition(int layerIndex) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (m_fresh)
			{
				float before = m_prevClipTime / (ClipFrames * EngineHost.FrameTime);
				return new AnimatorStateInfo { m_name = m_prevState, m_normalizedTime = before };
			}
			float t = m_clipTime / (ClipFrames * EngineHost.FrameTime);
			return new AnimatorStateInfo { m_name = m_state, m_normalizedTime = t, m_anyState = m_cued && t >= 1f };
		}

		/// <summary>The clips' events by clip (state) name: the normalized time and the function each sends.</summary>
		internal static readonly Dictionary<string, List<(float time, string function)>> s_events = new Dictionary<string, List<(float, string)>>();

		/// <summary>Moves the current clip on by deltaTime seconds (times speed), sending the events it passes.</summary>
		public void Update(float deltaTime)
		{
			m_fresh = false;
			float before = m_clipTime / (ClipFrames * EngineHost.FrameTime);
			m_clipTime += deltaTime * speed;
			float after = m_clipTime / (ClipFrames * EngineHost.FrameTime);
			if (m_state != null && after > before && s_events.TryGetValue(m_state, out var events))
			{
				string state = m_state;
				foreach (var e in events.ToArray())
				{
					if (before <= e.time && e.time < after && m_state == state)
					{
						gameObject.SendMessage(e.function, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		internal void Tick() { Update(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime); }
	}

	public class ParticleSystem : Component
	{
		[SerializeField] bool m_playing = true;
		[SerializeField] bool m_paused;

		public bool isPlaying { get { return m_playing && !m_paused; } }
		public bool isPaused { get { return m_paused; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => { p.m_playing = true; p.m_paused = false; }); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { Each(withChildren, p => p.m_paused = true); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Each(withChildren, p => { p.m_playing = false; p.m_paused = false; }); }

		void Each(bool withChildren, System.Action<ParticleSystem> f)
		{
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
			else f(this);
		}
	}
}
