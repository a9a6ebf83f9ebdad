// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): plain holders of what a widget
// shows (text, sprite name, texture, colour, size). Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	// Sizes the widget to its texture, as NGUI does.
	public void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}
