// Engine stand-in (UnityEngine): finds script methods by name (private ones too, in base classes as well), as the
// engine does for Awake/Start/Update/... and for SendMessage, and calls them, logging what they throw.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngineBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
		}

		/// <summary>A method of this name with this many parameters, declared by the script or one of its script bases.</summary>
		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			var key = (type, name, parameterCount);
			lock (s_cache)
			{
				if (s_cache.TryGetValue(key, out MethodInfo found)) return found;
				for (Type t = type; !IsEngineBase(t) && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
					}
				}
				s_cache[key] = found;
				return found;
			}
		}

		/// <summary>Calls a parameterless message method if the script has one; returns what it returned.</summary>
		internal static object Call(object target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			return m == null ? null : Invoke(m, target, null);
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>SendMessage on one object: every script there that has the method gets it. True if any had it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				MethodInfo one = Find(c.GetType(), name, 1);
				MethodInfo none = Find(c.GetType(), name, 0);
				if (one != null && (value == null ? !one.GetParameters()[0].ParameterType.IsValueType || none == null : one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				{
					Type pt = one.GetParameters()[0].ParameterType;
					Invoke(one, c, new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) });
					any = true;
				}
				else if (none != null)
				{
					Invoke(none, c, null);
					any = true;
				}
			}
			return any;
		}
	}
}
