/// <summary>
/// Wraps a bool in field v, converting implicitly both ways.
/// </summary>
public struct AHBool
{
	public bool v;

	public static implicit operator AHBool(bool value)
	{
		AHBool a;
		a.v = value;
		return a;
	}

	public static implicit operator bool(AHBool a)
	{
		return a.v;
	}
}
