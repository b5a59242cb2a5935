/// <summary>
/// Login request with device, account, locale and market details, plus checkclient and checkdata
/// strings, sent as Auth_Code.
/// </summary>
public class AuthReq : Protocol.Protocol
{
	public string Udid;
	public string KktId;
	public string KktNickname;
	public string PortraitUrl;
	public string deviceToken;
	public string country;
	public string os_version;
	public string os_language;
	public eMarketCode market;
	public string checkclient;
	public string checkdata;

	public override ProtocolID ProtocolID { get { return ProtocolID.Auth_Code; } }
}
