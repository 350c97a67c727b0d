// Stand-in for Unity's serializer (not a Unity API): which fields a scene or prefab keeps, the copy that
// Instantiate makes of them, and the empty arrays, Lists and strings it never leaves null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

		// The fields Unity keeps: public or [SerializeField] ones of a serializable type. The engine's own
		// components keep all the fields that they declare.
		static FieldInfo[] Serialized(Type type)
		{
			if (cache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if (IsEngine(t) ? !f.IsInitOnly && !f.IsNotSerialized : (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						list.Add(f);
			return cache[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
			return Element(t);
		}

		static bool Element(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| (IsEngine(t) && t.IsValueType) || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t))
			|| typeof(Events.UnityEventBase).IsAssignableFrom(t);

		internal static void FillEmpty(object target, int depth = 0)
		{
			// Stops filling at five levels of nesting, while Unity's serializer goes down ten
			// levels.
			if (depth > 5 || IsEngine(target.GetType())) return;
			foreach (var f in Serialized(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null)
				{
					var v = Activator.CreateInstance(t);
					if (!(v is IList)) FillEmpty(v, depth + 1);
					f.SetValue(target, v);
				}
			}
		}

		internal static void Copy(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (var f in Serialized(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).selfEnabled = b.selfEnabled;
		}

		static object Value(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
				case string _: return v;
				case Events.UnityEventBase e: return e.Copy();
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Value(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Value(x, map));
					return list;
			}
			var type = v.GetType();
			if (type.IsValueType || IsEngine(type) || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
			var c = Activator.CreateInstance(type, true);
			Copy(v, c, map);
			return c;
		}
	}
}
