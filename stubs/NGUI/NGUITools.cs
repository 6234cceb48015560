// Stand-in for NGUI's helpers and its camera drag input (input does nothing here: the host sends messages).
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
