// Stand-in for NGUI's widgets: a widget draws nothing here; the host's text view lists the enabled
// widgets of active objects (a label's text, a sprite's name).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}
