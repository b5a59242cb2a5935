/// <summary>
/// Wraps a long in field v, converting implicitly both ways.
/// </summary>
public struct AHLong
{
	public long v;

	public static implicit operator AHLong(long value)
	{
		AHLong a;
		a.v = value;
		return a;
	}

	public static implicit operator long(AHLong a)
	{
		return a.v;
	}
}
