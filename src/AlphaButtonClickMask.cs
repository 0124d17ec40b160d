/*
 * Lets a UI Image accept clicks only where its sprite pixel's alpha is above 0.1, by acting as a
 * canvas raycast filter. Start checks that the sprite texture is readable, because the per-pixel
 * lookup needs that.
 */
using UnityEngine;
using UnityEngine.UI;


public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
	protected Image _image;
	public void Start()
	{
		_image = GetComponent<Image>();
		Texture2D texture = _image.sprite.texture;
		bool invalid = false;
		if (texture != null)
		{
			try
			{
				// GetPixels32 throws on a texture that is not readable, and that exception is how
				// readability is tested.
				texture.GetPixels32();
			}
			catch (UnityException e)
			{
				Debug.LogError(e.Message);
				invalid = true;
			}
		}
		else
		{
			invalid = true;
		}
		if (invalid)
		{
			Debug.LogError("This script need an Image with a readbale Texture2D to work.");
		}
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out local);
		Vector2 normalized = _image.rectTransform.pivot;
		// Turns the local point into a 0–1 fraction of the rect: with pivot 0.5 and width 200, a
		// local x of 50 gives 0.75.
		normalized.x += local.x / _image.rectTransform.rect.width;
		normalized.y += local.y / _image.rectTransform.rect.height;

		// Maps the fraction into the sprite's sub-rectangle, then the division by texture size
		// gives the UV for the bilinear lookup.
		Vector2 uv = new Vector2(_image.sprite.rect.x + normalized.x * _image.sprite.rect.width,
			_image.sprite.rect.y + normalized.y * _image.sprite.rect.height);
		uv.x /= _image.sprite.texture.width;
		uv.y /= _image.sprite.texture.height;

		return _image.sprite.texture.GetPixelBilinear(uv.x, uv.y).a > 0.1f;
	}
}
