/// <summary>
/// A reward: a gift id (e.g. "001" coins) and its count; desc is filled when it is granted.
/// </summary>
public class SRGiftClass
{
	public string type;
	public int count;
	public string desc;
}
