using UnityEngine;
using System.Collections;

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

	// lays out the grids under root again
	public static void RefreshPanels(Transform root)
	{
		foreach (UIGrid grid in root.GetComponentsInChildren<UIGrid>())
		{
			grid.Reposition();
		}
	}

	// a text under root, at the source, that is gone after a while
	public static void ShowFadingText(string text, Transform root, Transform source)
	{
		UILabel label = Prefab.NewComponent<UILabel>("FadingText", root);
		label.text = text;
		label.transform.position = source.position;
		CoroutineManager.Spawn(DestroyLater(label.gameObject));
	}

	static IEnumerator DestroyLater(GameObject gameObject)
	{
		yield return new WaitForSeconds(2f);
		Prefab.Destroy(gameObject);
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
