// Stand-in for NGUI's helpers, its drag input (input does nothing here: the host sends messages) and UIButtonMessage.
using UnityEngine;

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}

public class UIDragPinchZoomCamera : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
}

// Sends a message to a target when clicked.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}
