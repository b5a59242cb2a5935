/// <summary>
/// Wraps a string in field v, converting implicitly both ways.
/// </summary>
public struct AHString
{
	public string v;

	public static implicit operator AHString(string value)
	{
		AHString a;
		a.v = value;
		return a;
	}

	public static implicit operator string(AHString a)
	{
		return a.v;
	}
}
