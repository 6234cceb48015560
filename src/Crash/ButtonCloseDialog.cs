/*
 * A click closes the nearest UIDialog on this object or its ancestors, if there is one.
 */
using UnityEngine;

public class ButtonCloseDialog : MonoBehaviour
{
	void OnClick()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIDialog dialog = t.GetComponent<UIDialog>();
			if (dialog != null)
			{
				dialog.Close();
				return;
			}
		}
	}
}
