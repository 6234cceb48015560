using UnityEngine;

// A button whose background darkens while pressed.
public class UIStandardButton : MonoBehaviour
{
	public UISprite background;
	public Color pressedColor = new Color(0.7f, 0.7f, 0.7f);

	private Color _defaultColor;
	private bool _hasCachedColors;

	void OnPress(bool isPressed)
	{
		if (isPressed && background != null)
		{
			CacheColors();
			background.color = pressedColor;
		}
		else
		{
			ActAsDefault();
		}
	}

	protected virtual void OnClick()
	{
	}

	// the background's color is read again the next time it is needed
	public void ClearCachedColors()
	{
		_hasCachedColors = false;
	}

	public void ActAsDefault()
	{
		if (background != null)
		{
			CacheColors();
			background.color = _defaultColor;
		}
	}

	void CacheColors()
	{
		if (!_hasCachedColors)
		{
			_defaultColor = background.color;
			_hasCachedColors = true;
		}
	}
}
