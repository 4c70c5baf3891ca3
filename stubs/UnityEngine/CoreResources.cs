// Stand-in of the Unity engine API (not Unity): Resources (files under Assets/Resources, XML prefabs), TextAsset, WWW, WWWForm.
// Prefab attribute values: "res:Path/In/Resources" names an asset; "path:Child/Grandchild" names an object of the same prefab
// by its path from the prefab root ("path:" alone is the root) and gives that GameObject, or its component of the member's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		internal TextAsset() { }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		internal static void ClearCache() { s_Cache.Clear(); }
		static string Root { get { return Path.Combine(StandIn.DataPath ?? ".", "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(Root, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (bool exact in new[] { true, false })
				foreach (string f in files)
				{
					string n = Path.GetFileNameWithoutExtension(f);
					if (exact ? n != stem : !string.Equals(n, stem, StringComparison.OrdinalIgnoreCase)) continue;
					Type t = AssetType(f);
					if (t != null && systemTypeInstance.IsAssignableFrom(t)) return LoadFile(f);
				}
			return null;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			string dir = Path.Combine(Root, path.Replace('\\', '/'));
			if (!Directory.Exists(dir)) return found.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				Type t = AssetType(f);
				if (t != null && systemTypeInstance.IsAssignableFrom(t)) found.Add(LoadFile(f));
			}
			return found.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }

		static Type AssetType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".xml": case ".json": case ".bytes": case ".csv": case ".html": case ".htm": return typeof(TextAsset);
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
				case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
				case ".mat": return typeof(Material);
				case ".ttf": case ".otf": case ".fontsettings": return typeof(Font);
				case ".shader": return typeof(Shader);
				case ".prefab": return typeof(GameObject);
				default: return null;
			}
		}

		static Object LoadFile(string file)
		{
			Object o;
			if (s_Cache.TryGetValue(file, out o) && o) return o;
			Type t = AssetType(file);
			if (t == typeof(TextAsset)) o = new TextAsset { m_Bytes = File.ReadAllBytes(file) };
			else if (t == typeof(Texture2D))
			{
				int w = 1, h = 1;
				byte[] head = new byte[24];
				using (FileStream fs = File.OpenRead(file))
					if (fs.Read(head, 0, 24) == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
					{
						w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
						h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
					}
				o = new Texture2D(w, h);
			}
			else if (t == typeof(GameObject)) o = LoadPrefab(file);
			else o = (Object)Activator.CreateInstance(t, true);
			if (!(o is GameObject)) o.name = Path.GetFileNameWithoutExtension(file);
			s_Cache[file] = o;
			return o;
		}

		static GameObject LoadPrefab(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			List<KeyValuePair<Component, XmlAttribute>> refs = new List<KeyValuePair<Component, XmlAttribute>>();
			GameObject go = BuildPrefab(doc.DocumentElement, null, refs);
			foreach (KeyValuePair<Component, XmlAttribute> r in refs) SetMember(r.Key, r.Value.Name, r.Value.Value, go);
			if (doc.DocumentElement.GetAttribute("name") == "") go.name = Path.GetFileNameWithoutExtension(file);
			return go;
		}

		static GameObject BuildPrefab(XmlElement e, Transform parent, List<KeyValuePair<Component, XmlAttribute>> refs)
		{
			GameObject go = new GameObject(e.HasAttribute("name") ? e.GetAttribute("name") : "GameObject", false);
			if (e.HasAttribute("tag")) go.tag = e.GetAttribute("tag");
			if (e.HasAttribute("layer")) go.layer = int.Parse(e.GetAttribute("layer"), Inv);
			if (e.HasAttribute("active")) go.m_ActiveSelf = bool.Parse(e.GetAttribute("active"));
			Transform tr = go.transform;
			tr.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(tr);
			if (e.HasAttribute("position")) tr.localPosition = (Vector3)Parse(e.GetAttribute("position"), typeof(Vector3), null);
			if (e.HasAttribute("rotation")) tr.localRotation = Quaternion.Euler((Vector3)Parse(e.GetAttribute("rotation"), typeof(Vector3), null));
			if (e.HasAttribute("scale")) tr.localScale = (Vector3)Parse(e.GetAttribute("scale"), typeof(Vector3), null);
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement c = n as XmlElement;
				if (c == null) continue;
				if (c.Name == "GameObject") { BuildPrefab(c, tr, refs); continue; }
				if (c.Name != "Component") continue;
				Type type = StandIn.FindType(c.GetAttribute("type"));
				if (type == null || !typeof(Component).IsAssignableFrom(type))
				{
					Debug.LogError("Prefab: unknown component type '" + c.GetAttribute("type") + "'");
					continue;
				}
				Component comp = type == typeof(Transform) ? tr : go.GetComponent(type) ?? go.AddComponent(type);
				foreach (XmlAttribute a in c.Attributes)
					if (a.Value.StartsWith("path:")) refs.Add(new KeyValuePair<Component, XmlAttribute>(comp, a));
					else if (a.Name != "type") SetMember(comp, a.Name, a.Value, null);
			}
			return go;
		}

		static void SetMember(Component comp, string member, string value, GameObject root)
		{
			if (comp is Animation && member == "clips") { ((Animation)comp).SetClips(value); return; }
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;
			for (Type t = comp.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetSetMethod() != null) { p.SetValue(comp, Parse(value, p.PropertyType, root)); return; }
				FieldInfo f = t.GetField(member, all | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) { f.SetValue(comp, Parse(value, f.FieldType, root)); return; }
			}
			Debug.LogWarning("Prefab: " + comp.GetType().Name + " has no member '" + member + "'");
		}

		static object Parse(string s, Type t, GameObject root)
		{
			if (s.StartsWith("path:"))
			{
				Transform tr = s.Length == 5 ? root.transform : root.transform.Find(s.Substring(5));
				if (tr == null) { Debug.LogError("Prefab " + root.name + ": no child '" + s.Substring(5) + "'"); return null; }
				return typeof(Component).IsAssignableFrom(t) ? (object)tr.GetComponent(t) : tr.gameObject;
			}
			if (s.StartsWith("res:")) return Load(s.Substring(4), typeof(Object).IsAssignableFrom(t) ? t : typeof(Object));
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			string[] p = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			Func<int, float> F = i => i < p.Length ? float.Parse(p[i], Inv) : 0f;
			if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
			if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
			if (t == typeof(Color)) return new Color(F(0), F(1), F(2), p.Length > 3 ? F(3) : 1f);
			return Convert.ChangeType(s, t, Inv);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly System.Net.Http.HttpClient s_Client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			if (url != null && url.StartsWith("file://"))
			{
				try { m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { m_Error = e.Message; }
				m_Done = true;
				return;
			}
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					System.Net.Http.HttpResponseMessage r = form == null
						? await s_Client.GetAsync(url)
						: await s_Client.PostAsync(url, new System.Net.Http.FormUrlEncodedContent(form.m_Fields));
					m_Bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { m_Error = e.Message; }
				m_Done = true;
			});
		}

		public override bool keepWaiting { get { return !m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public string text { get { return m_Done && m_Bytes != null ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; } }
		public void Dispose() { }
	}
}
