// Engine stand-in (UnityEngine): coroutines and what they can yield. A coroutine runs at once up to its first
// yield; `yield return null` resumes after Update in the next frame, WaitForSeconds on the virtual clock,
// WaitForEndOfFrame at the end of the frame, a nested IEnumerator runs in place, a Coroutine is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal double m_resumeAt;
		internal int m_yieldFrame;
		internal bool m_yieldedAtEnd;
		internal bool m_done;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return m_predicate(); } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
		public bool isDone { get { return m_isDone; } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 here, unlike Unity, which reports fractional
		/// progress while the operation runs.
		/// </summary>
		public float progress { get { return m_isDone ? 1f : 0f; } }
		public int priority { get; set; }
		/// <summary>
		/// Only stored in this stub; in Unity, setting it to false holds a scene load at progress
		/// 0.9 with isDone false until it is set back to true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			GameObject go = owner.m_go;
			if ((object)go == null || !go.InWorld || owner.m_destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_root = routine, m_methodName = methodName };
			c.m_stack.Push(routine);
			all.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (ReferenceEquals(c.m_owner, owner) && which(c)) Finish(c);
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_done = true;
			c.m_stack.Clear();
			all.Remove(c);
			// Whoever waits for this one goes on at once.
			foreach (Coroutine w in all.ToArray())
			{
				if (!w.m_done && ReferenceEquals(w.m_wait, c)) { w.m_wait = null; Step(w); }
			}
		}

		static void Step(Coroutine c)
		{
			while (!c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.m_done) return;
				if (!more)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
				if (y is Coroutine other && other.m_done) continue;
				c.m_wait = y;
				c.m_yieldFrame = Time.frameCount;
				c.m_yieldedAtEnd = World.phase == World.Phase.EndOfFrame;
				if (y is WaitForSeconds w) c.m_resumeAt = Time.s_time + w.m_seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_wait;
			if (w is WaitForEndOfFrame) return endOfFrame && !(c.m_yieldFrame == Time.frameCount && c.m_yieldedAtEnd);
			if (endOfFrame || c.m_yieldFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.s_time + 1e-6 >= c.m_resumeAt;
			if (w is Coroutine co) return co.m_done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		/// <summary>Resumes every coroutine whose wait is over (after Update, or at the end of the frame).</summary>
		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.m_done) continue;
				MonoBehaviour o = c.m_owner;
				if (o.m_destroyed || (object)o.m_go == null || !o.m_go.InWorld || !o.m_go.activeInHierarchy) { Finish(c); continue; }
				if (!Ready(c, endOfFrame)) continue;
				c.m_wait = null;
				Step(c);
			}
		}
	}
}
