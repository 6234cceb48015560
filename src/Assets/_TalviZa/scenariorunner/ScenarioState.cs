public enum ScenarioState
{
	Loading,
	LoadingError,
	BattlePrep,
	Simulating,
	SimulationOver,
	Exiting,
	Victory
}
