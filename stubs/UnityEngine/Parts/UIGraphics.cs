// Stand-in for Unity's UI graphics (Graphic, MaskableGraphic, Image, Text), written for this project: colour, sprite, fill and text state; the EventSystem hit-tests them by rect.
namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter = 4 }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

		// A blank placeholder sprite (Resources' 4x4 stand-in for missing art) leaves the view's size as it is.
		public void SetNativeSize()
		{
			if (sprite != null && !sprite.blank)
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height) * (100f / sprite.pixelsPerUnit);
		}
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}
}
