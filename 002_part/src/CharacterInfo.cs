/// <summary>
/// A character's sid and level, held together as two plain fields.
/// </summary>
public class CharacterInfo
{
	public int Sid;
	public int Level;
}
