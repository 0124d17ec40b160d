/*
 * Animates a camera's normalized viewport rectangle by blending each of x, y, width and height
 * between two rects. Private scale and add helpers do the arithmetic because Rect has no
 * arithmetic operators. Begin sets the endpoints and finishes at once when the duration is not
 * positive.
 */
using UnityEngine;

/// <summary>
/// Camera's viewport rect tweening.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Camera Rect")]
public class TweenCameraRect : UITweener
{
	public Rect from;
	public Rect to;

	/// <summary>
	/// Holds the Camera; the setter lets callers supply a camera from another
	/// object.
	/// </summary>
	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } set{    mCam = value; }
	}

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Rect ViewportRect { get { return cachedCamera.rect; } set { cachedCamera.rect = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// For example, from (0,0,1,1) to (0.5,0,0.5,1) at factor 0.5 gives (0.25,0,0.75,1).
		ViewportRect = Add(Multiply(from, (1f - factor)), Multiply(to, factor));
	}

	private Rect Multiply (Rect r, float f)
	{
		return new Rect( r.x* f, r.y* f, r.width* f, r.height* f );
	}

	private Rect Add (Rect r1, Rect r2)
	{
		return new Rect( r1.x + r2.x, r1.y + r2.y, r1.width + r2.width, r1.height + r2.height );
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenCameraRect Begin (GameObject go, float duration, Rect to, Rect from)
	{
		// The target rect comes before the start rect in the parameter list.
		TweenCameraRect comp = UITweener.Begin<TweenCameraRect>(go, duration);
		comp.from = from;
		comp.to = to;

		// With zero or negative duration, the end rect is applied at once and the component is
		// disabled so it stops updating.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
