/// <summary>
/// Holds one pet's values as plain fields, with no logic.
/// </summary>
public class CandymonInfo
{
	public int Sid;
	public short Level;
	public int CandymonClass;
	public int GetDate;
	public int UseCount;
	public int UseDate;
}
