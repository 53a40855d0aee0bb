// Engine stand-in (UnityEngine): what the engine's serializer does for Instantiate and for prefab data.
// Serialized fields are the public or [SerializeField] instance fields of serializable types (primitives, strings,
// enums, engine objects, engine structs, [Serializable] game classes, and arrays/List<T> of those).
// Instantiate copies them into new objects, re-pointing references into the copied tree at the copies;
// Fill gives a placeholder prefab's empty fields blank values so that a screen opens without its art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		static bool StopType(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_fields)
			{
				if (s_fields.TryGetValue(type, out FieldInfo[] found)) return found;
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; !StopType(t); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsNotSerialized) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
						if (IsSerializable(f.FieldType, true)) list.Add(f);
					}
				}
				return s_fields[type] = list.ToArray();
			}
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		internal static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (IsList(t)) return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
			// Generic types other than List<T> are never serialized here, whereas Unity serializes
			// fields of closed generic [Serializable] types.
			if (t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsSerializable;
		}

		static object NewPlain(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.m_go;
			if ((object)srcGo == null)
			{
				Object copy = (Object)NewPlain(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcGo, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				if (kv.Key is Component src && !(src is Transform)) CopyFields(src, kv.Value, map, 0);
			}
			root.m_name = srcGo.m_name + "(Clone)";
			Transform rt = root.m_transform, st = srcGo.m_transform;
			if ((object)parent != null)
			{
				rt.m_parent = parent;
				parent.m_children.Add(rt);
			}
			else
			{
				World.roots.Add(root);
			}
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			else if (worldSpace || ((object)parent == null && (object)st.m_parent != null)) { rt.position = st.position; rt.rotation = st.rotation; }
			if (root.activeInHierarchy) World.Activate(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.m_name, false, false) { layer = src.layer, tag = src.tag, m_activeSelf = src.m_activeSelf };
			Transform t = go.m_transform, s = src.m_transform;
			t.m_localPosition = s.m_localPosition;
			t.m_localRotation = s.m_localRotation;
			t.m_localScale = s.m_localScale;
			map[src] = go;
			map[s] = t;
			if ((object)parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)NewPlain(c.GetType());
				n.m_go = go;
				if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
				go.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in s.m_children)
			{
				if (!ch.m_go.m_destroyed) CopyTree(ch.m_go, t, map);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out Object m) ? m : uo;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (depth > 10) return null;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (IsList(t))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") return v;
			object copy = t.IsValueType ? v : NewPlain(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// ---- prefab data for placeholders ----
		/// <summary>Gives each empty serialized field of go's components a value: "" for strings, empty arrays and
		/// lists, new [Serializable] objects, and a blank child carrying the component for component/GameObject fields
		/// (while depth allows, never for abstract types or the component's own type chain).</summary>
		internal static void Fill(GameObject go, int depth)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is Transform)) FillFields(c, c.GetType(), go, depth, 0);
			}
		}

		static void FillFields(object target, Type owner, GameObject go, int depth, int nesting)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target);
				Type t = f.FieldType;
				if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace == "UnityEngine")) continue;
				if (t == typeof(string) || t.IsArray || IsList(t))
				{
					if (v == null) f.SetValue(target, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
				}
				else if (typeof(Object).IsAssignableFrom(t))
				{
					bool fillable = t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsAssignableFrom(owner));
					if (v != null || !fillable || depth >= 3) continue;
					GameObject child = new GameObject(f.Name, go.m_isAsset, false);
					child.m_activeSelf = false;
					child.m_transform.m_parent = go.m_transform;
					go.m_transform.m_children.Add(child.m_transform);
					Object value = child;
					if (t == typeof(Transform)) value = child.m_transform;
					else if (t != typeof(GameObject)) value = child.AddComponent(t);
					Fill(child, depth + 1);
					f.SetValue(target, value);
					child.SetActive(true);
				}
				else if (nesting < 7)
				{
					object inner = v ?? NewPlain(t);
					FillFields(inner, owner, go, depth, nesting + 1);
					f.SetValue(target, inner);
				}
			}
		}
	}
}
