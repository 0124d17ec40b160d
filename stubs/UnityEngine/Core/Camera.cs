// Stand-in for the Unity engine: Camera with an orthographic projection (nothing is rendered).
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		float m_Aspect = -1f;

		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.AllGameObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : Screen.width * rect.width / (Screen.height * rect.height); }
			set { m_Aspect = value; }
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }

		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			return new Vector3((p.x - rect.x * Screen.width) / pixelWidth, (p.y - rect.y * Screen.height) / pixelHeight, p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			// This stub always projects orthographically and ignores the orthographic field,
			// whereas Unity uses a perspective frustum when orthographic is false. The same holds
			// for the other conversions here and for ScreenPointToRay, which build on this method.
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }

		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

		/// <summary>A ray from the screen point on the near plane, along the camera's forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, transform.forward);
		}
	}
}
