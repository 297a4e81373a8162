/// <summary>
/// NONE is zero, so STEP_1 to STEP_5 map to the values one through five.
/// </summary>
public enum TutorialSteps
{
	NONE,
	STEP_1,
	STEP_2,
	STEP_3,
	STEP_4,
	STEP_5
}
