/*
 * A reply whose mail list arrives as unparsed JsonData.
 */
using LitJson;

public class MailListUpdate2Res : Protocol.Protocol
{
	public JsonData Mails;

	public override ProtocolID ProtocolID { get { return ProtocolID.MailListUpdate2Res; } }
}
