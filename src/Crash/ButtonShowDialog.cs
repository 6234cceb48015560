/*
 * A click shows the dialog named by dialogShowOptions and keeps it in dialog, so overrides can use
 * it after base.OnClick.
 */
using UnityEngine;

public class ButtonShowDialog : MonoBehaviour
{
	public DialogShowOptions dialogShowOptions = new DialogShowOptions();

	[HideInInspector]
	public UIDialog dialog;

	public virtual void OnClick()
	{
		dialog = UIDialogManager.instance.ShowDialog(dialogShowOptions.referenceName, dialogShowOptions.mode);
	}
}
