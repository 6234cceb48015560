/// <summary>
/// A UISprite subclass that adds nothing of its own.
/// </summary>
public class FUISprite : UISprite
{
}
