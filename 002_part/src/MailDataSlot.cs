using System.Collections.Generic;

/// <summary>
/// One mail of the mail list: system mail with its gifts, or energy candy sent by a friend.
/// </summary>
public class MailDataSlot
{
	public string uid;
	public string gameid;
	public string mailid;
	public string name;
	public int mailtype;
	public bool isread;
	public string title;
	public string content;
	public string theme;
	public List<SRGiftClass> reward = new List<SRGiftClass>();
}
