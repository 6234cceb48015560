using UnityEngine;

public static class Rendering
{
	// hides every widget and collider under it; its scripts go on running
	public static void Hide(Transform root)
	{
		SetVisible(root, false);
	}

	public static void Show(Transform root)
	{
		SetVisible(root, true);
	}

	static void SetVisible(Transform root, bool visible)
	{
		foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>(true))
		{
			widget.enabled = visible;
		}
		foreach (Collider collider in root.GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = visible;
		}
	}
}
