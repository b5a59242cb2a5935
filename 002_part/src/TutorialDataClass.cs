/// <summary>
/// One line of the lobby tutorial script: id|type|text.
/// </summary>
public class TutorialDataClass
{
	public int id;
	public int scriptType;
	public string scriptString;
}
