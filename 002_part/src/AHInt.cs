using System;

/// <summary>
/// Wrapper the game keeps its guarded counters and scores in; converts to and from int.
/// </summary>
public struct AHInt : IFormattable
{
	public int v;

	public static implicit operator AHInt(int value)
	{
		AHInt a;
		a.v = value;
		return a;
	}

	public static implicit operator int(AHInt a)
	{
		return a.v;
	}

	public override string ToString()
	{
		return v.ToString();
	}

	public string ToString(string format, IFormatProvider provider)
	{
		return v.ToString(format, provider);
	}
}
