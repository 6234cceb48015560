/// <summary>
/// What AttemptStartCraft returns: success, or why it refused.
/// </summary>
public enum ActionAttemptResult
{
	Success,
	MissingResources,
	MissingPremiumResources,
	Locked
}
