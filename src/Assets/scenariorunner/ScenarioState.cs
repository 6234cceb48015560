public enum ScenarioState
{
	Loading,
	LoadingError,
	BattlePrep,
	// troops are being deployed: the same state as BattlePrep
	InProgress = BattlePrep,
	Simulating,
	SimulationOver,
	Exiting,
	Victory
}
