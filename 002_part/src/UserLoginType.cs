/// <summary>
/// FastUser is the only member, with the implicit value 0.
/// </summary>
public enum UserLoginType
{
	FastUser,
}
