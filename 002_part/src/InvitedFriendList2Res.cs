/*
 * Carries the invited friends as a list of InviteFriendInfo2 records.
 */
using System.Collections.Generic;

public class InvitedFriendList2Res : Protocol.Protocol
{
	public List<InviteFriendInfo2> InviteFriends;

	public override ProtocolID ProtocolID { get { return ProtocolID.InvitedFriendList2Res; } }
}
