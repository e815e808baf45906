/*
 * Requests Message/getList and fills two lists from the reply. It adds one entry for each element
 * of messages and one parsed entry for each element of operatorMessages.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches the message box: messages from players and the operator's messages with their
	/// presents.
	/// </summary>
	public class NetServerGetMessageList : NetBase
	{
		public NetServerGetMessageList()
		{
			resultMessageList = new List<ServerMessageEntry>();
			resultOperatorMessageList = new List<ServerOperatorMessageEntry>();
		}

		public List<ServerMessageEntry> resultMessageList { get; private set; }

		public List<ServerOperatorMessageEntry> resultOperatorMessageList { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetMessageList");
		}

		protected override void DoRequest()
		{
			SetAction("Message/getList");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			// Only the length of the messages array is used here; each added ServerMessageEntry is
			// newly constructed, with no field read from the reply.
			for (int i = 0; i < jdata["messages"].Count; i++)
			{
				resultMessageList.Add(new ServerMessageEntry());
			}
			JsonData operatorMessages = jdata["operatorMessages"];
			for (int i = 0; i < operatorMessages.Count; i++)
			{
				ServerOperatorMessageEntry entry = new ServerOperatorMessageEntry();
				entry.m_messageId = (int)operatorMessages[i]["messageId"];
				entry.m_title = (string)operatorMessages[i]["title"];
				entry.m_content = (string)operatorMessages[i]["content"];
				entry.m_expireTime = (long)operatorMessages[i]["expireTime"];
				// The present is parsed with ReadPresentState, the reader the login request also
				// uses for its presents.
				entry.m_presentState = ReadPresentState(operatorMessages[i]["present"]);
				resultOperatorMessageList.Add(entry);
			}
		}
	}
}
