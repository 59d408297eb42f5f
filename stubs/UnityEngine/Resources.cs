// Stand-in for Unity's Resources and TextAsset (UnityEngine). Reads the Resources folder beside the program:
// "<path>.prefab" (the stand-in's own XML format, see README.md) gives a GameObject template that is not in
// the scene; any other "<path>.<ext>" gives a TextAsset. Loaded assets are cached per path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			bool text = systemTypeInstance == typeof(TextAsset);
			string key = (text ? "text:" : "") + path;
			if (!cache.TryGetValue(key, out var o)) {
				string prefab = Path.Combine(Root, path + ".prefab"), dir = Path.GetDirectoryName(Path.Combine(Root, path));
				if (!text && File.Exists(prefab)) o = LoadPrefab(prefab, key);
				else if (Directory.Exists(dir)) {
					var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"));
					if (file != null) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
				if (!(o is null)) cache[key] = o;
			}
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>
		/// The body is empty in this stub, so the cache keeps every loaded asset, unlike Unity,
		/// where UnloadUnusedAssets frees assets that nothing references and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static GameObject LoadPrefab(string file, string key)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			var binds = new List<(Component, XmlElement)>();
			var root = Node(doc.DocumentElement, null, binds);
			cache[key] = root;
			foreach (var (c, e) in binds) foreach (XmlAttribute a in e.Attributes) {
				var type = c.GetType();
				var f = type.GetField(a.Name, BindingFlags.Public | BindingFlags.Instance);
				var p = f == null ? type.GetProperty(a.Name, BindingFlags.Public | BindingFlags.Instance) : null;
				if (f == null && p?.SetMethod == null) throw new InvalidDataException(file + ": " + type.Name + " has no field " + a.Name);
				var v = Parse(a.Value, f?.FieldType ?? p.PropertyType, root, file);
				if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
			}
			return root;
		}

		static GameObject Node(XmlElement e, Transform parent, List<(Component, XmlElement)> binds)
		{
			var go = new GameObject(e.GetAttribute("name"), false) { selfActive = e.GetAttribute("active") != "false" };
			if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
			var t = go.transform;
			if (!(parent is null)) t.Attach(parent);
			if (e.HasAttribute("position")) t.localPosition = (Vector3)Parse(e.GetAttribute("position"), typeof(Vector3), null, null);
			if (e.HasAttribute("rotation")) t.localRotation = Quaternion.Euler((Vector3)Parse(e.GetAttribute("rotation"), typeof(Vector3), null, null));
			if (e.HasAttribute("scale")) t.localScale = (Vector3)Parse(e.GetAttribute("scale"), typeof(Vector3), null, null);
			foreach (var c in e.ChildNodes.OfType<XmlElement>()) {
				if (c.Name == "GameObject") Node(c, t, binds);
				else binds.Add((c.Name == "Transform" ? t : go.AddComponent(c.Name), c));
			}
			return go;
		}

		/// <summary>A value of the given type from its text: numbers, bools, strings, enums, comma lists for vectors,
		/// colours, arrays and lists; a path inside the prefab ("." or "a/b") or "@" and another prefab's path for objects.</summary>
		static object Parse(string s, Type type, GameObject root, string file)
		{
			var list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
			if (type.IsArray || list) {
				var et = list ? type.GetGenericArguments()[0] : type.GetElementType();
				var parts = s.Trim().Length == 0 ? new string[0] : s.Split(',');
				var a = Array.CreateInstance(et, parts.Length);
				for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(parts[i].Trim(), et, root, file), i);
				if (!list) return a;
				var l = (IList)Activator.CreateInstance(type);
				foreach (var x in a) l.Add(x);
				return l;
			}
			if (type == typeof(string)) return s;
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color)) {
				var n = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				float F(int i, float d) { return i < n.Length ? n[i] : d; }
				if (type == typeof(Vector2)) return new Vector2(F(0, 0), F(1, 0));
				if (type == typeof(Vector3)) return new Vector3(F(0, 0), F(1, 0), F(2, 0));
				return new Color(F(0, 0), F(1, 0), F(2, 0), F(3, 1));
			}
			if (typeof(Object).IsAssignableFrom(type)) {
				var go = s.StartsWith("@") ? Load(s.Substring(1)) as GameObject : s == "." ? root : root.transform.Find(s)?.gameObject;
				var v = type == typeof(GameObject) ? go : (Object)go?.GetComponent(type);
				if (v is null) throw new InvalidDataException(file + ": no " + type.Name + " at " + s);
				return v;
			}
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}
	}
}
