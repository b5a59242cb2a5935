/// <summary>
/// One activity the user has reached; filled by JsonMapper, no member is read.
/// </summary>
public class UserActivityData
{
}
