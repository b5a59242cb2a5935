/// <summary>
/// One entry of the activity list; filled by JsonMapper, no member is read.
/// </summary>
public class ActivityConfData
{
}
