/*
 * Close tells the manager first, so a queued dialog can take this one's place. It then raises
 * OnDialogClose and destroys the object.
 */
using UnityEngine;

public delegate void DialogCloseHandler(UIDialog dialog);

public class UIDialog : MonoBehaviour
{
	public string referenceName;

	public event DialogCloseHandler OnDialogClose;

	public void Close()
	{
		UIDialogManager.instance.OnDialogClosed(this);
		if (OnDialogClose != null)
		{
			OnDialogClose(this);
		}
		Prefab.Destroy(gameObject);
	}
}
