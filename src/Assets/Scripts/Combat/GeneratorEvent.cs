/// <summary>
/// Holds an elapsed count; an upgrade may complete once it reaches 1.
/// </summary>
public class GeneratorEvent
{
	public int elapsedCount;
}
