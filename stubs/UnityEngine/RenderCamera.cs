// Stand-in of the Unity engine API (not Unity): Camera with real projection math, its enums.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

	public class Camera : Behaviour
	{
		static Camera s_Main;
		static int s_MainFrame = -1;

		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public RenderTexture targetTexture;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		public static Camera main
		{
			get
			{
				if (s_MainFrame == Time.frameCount && IsMain(s_Main)) return s_Main;
				s_Main = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (IsMain(c)) { s_Main = c; break; }
				s_MainFrame = Time.frameCount;
				return s_Main;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return main; } }

		static bool IsMain(Camera c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera";
		}

		Rect PixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}
		public int pixelWidth { get { return (int)PixelRect.width; } }
		public int pixelHeight { get { return (int)PixelRect.height; } }
		float Aspect { get { Rect r = PixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0) * z;
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(p.z), hw = hh * Aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(p.x / (2f * hw) + 0.5f, p.y / (2f * hh) + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z), hw = hh * Aspect;
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
			return transform.position + transform.rotation * p;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = PixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = PixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			v.z = nearClipPlane;
			Vector3 origin = ViewportToWorldPoint(v);
			if (orthographic) return new Ray(origin, transform.rotation * Vector3.forward);
			v.z = farClipPlane;
			return new Ray(origin, (ViewportToWorldPoint(v) - origin).normalized);
		}

		public bool RenderToCubemap(Cubemap cubemap) { return cubemap != null; }
	}
}
