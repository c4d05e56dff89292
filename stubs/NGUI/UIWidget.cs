// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UIPanel, UIRoot): they draw nothing, but hold their values.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative;
	}

	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>Nothing is laid out here.</summary>
	public void UpdateAnchors()
	{
	}
}

public class UIWidget : UIRect
{
	public int width = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIPanel : UIRect
{
	public Vector4 baseClipRegion;
}

public class UIRoot : MonoBehaviour
{
}
