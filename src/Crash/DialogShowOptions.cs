/// <summary>
/// Holds the dialog name and show mode that ButtonShowDialog passes to UIDialogManager.
/// </summary>
[System.Serializable]
public class DialogShowOptions
{
	public string referenceName;
	public ShowDialogMode mode;
}
