/// <summary>
/// A dialog with labels for the victory text and the spoils amount.
/// </summary>
public class WarWonDialog : UIDialog
{
	public UILabel victoryText;
	public UILabel spoilsAmount;
}
