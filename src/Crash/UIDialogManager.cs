/*
 * Each requested dialog is instantiated at once under this object. Open dialogs form a stack whose
 * last entry is active. A QueueIfDialogOpen request made while a dialog is open is deactivated and
 * queued instead. When a close empties the stack, the oldest queued dialog is activated.
 */
using UnityEngine;
using System.Collections.Generic;

// Shows the dialog prefabs Dialogs/<name> one at a time; the others wait, hidden, for their turn.
public class UIDialogManager : MonoBehaviour
{
	/// <summary>
	/// This is set in Awake, so static callers such as ShowPremiumPurchaseDialog need this object
	/// to be awake first.
	/// </summary>
	public static UIDialogManager instance;

	private List<UIDialog> _openDialogs = new List<UIDialog>();
	private List<UIDialog> _queuedDialogs = new List<UIDialog>();

	void Awake()
	{
		instance = this;
	}

	// the dialog on top
	public UIDialog activeDialog
	{
		get { return _openDialogs.Count > 0 ? _openDialogs[_openDialogs.Count - 1] : null; }
	}

	public bool IsShowingDialog
	{
		get { return activeDialog != null; }
	}

	public UIDialog ShowDialog(string name, ShowDialogMode mode)
	{
		UIDialog dialog = PrefabReference.GetInstance<UIDialog>("Dialogs/" + name, transform);
		if (dialog == null)
		{
			Debug.LogError("No dialog named " + name);
			return null;
		}
		dialog.referenceName = name;

		// Example: with A open, a queued B stays hidden, while an on-top C joins the stack. B
		// appears only after both A and C close.
		if (mode == ShowDialogMode.QueueIfDialogOpen && IsShowingDialog)
		{
			dialog.gameObject.active = false;
			_queuedDialogs.Add(dialog);
		}
		else
		{
			_openDialogs.Add(dialog);
		}
		return dialog;
	}

	public UIDialog ShowAlert(string title, string body, ShowDialogMode mode = ShowDialogMode.QueueIfDialogOpen)
	{
		UIDialog alert = ShowDialog("Alert", mode);
		alert.transform.Find("Title").GetComponent<UILabel>().text = title;
		alert.transform.Find("Body").GetComponent<UILabel>().text = body;
		return alert;
	}

	public static void ShowPremiumPurchaseDialog()
	{
		instance.ShowDialog("PremiumPurchaseDialog", ShowDialogMode.ShowOnTop);
	}

	public void OnDialogClosed(UIDialog dialog)
	{
		// Removing the dialog from both lists lets it close whether it was open or still queued.
		_queuedDialogs.Remove(dialog);
		_openDialogs.Remove(dialog);
		if (_openDialogs.Count == 0 && _queuedDialogs.Count > 0)
		{
			_openDialogs.Add(_queuedDialogs[0]);
			_queuedDialogs.RemoveAt(0);
			activeDialog.gameObject.active = true;
		}
	}
}
