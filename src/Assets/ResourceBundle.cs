/// <summary>
/// A bundle tied to the resource it counts, plus a variance.
/// </summary>
[System.Serializable]
public class ResourceBundle : ResourceBundleBase
{
	public ResourceBase resource;
	public float variance;
}
