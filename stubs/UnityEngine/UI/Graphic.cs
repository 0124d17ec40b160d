// Stand-in for the Unity engine: UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text, VertexHelper); they record their state, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		public void Clear() { }
	}

	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetAllDirty() { }
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		// Sizes the rect to the sprite's pixel size (reference 100 pixels per unit, as a default Canvas).
		public virtual void SetNativeSize()
		{
			Sprite s = sprite;
			RectTransform rt = rectTransform;
			if (s == null || rt == null) return;
			float k = 100f / s.pixelsPerUnit;
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(s.rect.width * k, s.rect.height * k);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}
}
