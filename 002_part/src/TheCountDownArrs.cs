/// <summary>
/// Held by SRUserData.mTheCountDownData; nothing fills or reads it.
/// </summary>
public class TheCountDownArrs
{
}
