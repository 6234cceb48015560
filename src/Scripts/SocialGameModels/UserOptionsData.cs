/// <summary>
/// An empty serializable holder for a user's options.
/// </summary>
[System.Serializable]
public class UserOptionsData
{
}
