/// <summary>
/// One locale entry: the lookup name and its text.
/// </summary>
[System.Serializable]
public class LocaleString
{
	public string name;
	public string text;
}
