/// <summary>
/// Names under which scene objects register so other code can look them up.
/// </summary>
public enum RegisteredGameObjectNames
{
	ScenarioRootTransform,
	TopResourcesUI
}
