/// <summary>
/// FALSE: the first tutorial has not been played yet.
/// </summary>
public enum eTutorialType
{
	None,
	Probation,
	FALSE,
}
