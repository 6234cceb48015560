/// <summary>
/// Another UISprite subclass with no members of its own.
/// </summary>
public class FUITiledSprite : UISprite
{
}
