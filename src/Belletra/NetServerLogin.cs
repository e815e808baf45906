/*
 * Sends the login id and Noah id as parameters of Login/login and passes the same pair to the
 * dispatched ServerLogin event. The reply's scalar fields go into result properties, and its
 * inviteBaseIncentive is parsed through ReadItemState. The tutorials, campaigns and presents
 * arrays go into three private lists, which callers read only through the resultNum counts and the
 * Get accessors. Every value is an explicit cast, so the reply must carry each key with the
 * matching JSON type.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Logs in: an empty login id makes a new account. The reply holds the account, the session,
	/// the settings and the player's tutorials, campaigns and presents.
	/// </summary>
	public class NetServerLogin : NetBase
	{
		private string m_loginId;
		/// <summary>
		/// The three lists start empty and are only appended to by DoDidSuccess, so their counts
		/// are 0 before a reply.
		/// </summary>
		private List<ServerTutorialData> m_tutorials = new List<ServerTutorialData>();
		private List<ServerCampaignData> m_campaigns = new List<ServerCampaignData>();
		private List<ServerPresentState> m_presents = new List<ServerPresentState>();

		public NetServerLogin(string loginId, string noahId)
		{
			m_loginId = loginId;
			paramNoahId = noahId;
		}

		/// <summary>
		/// Unlike the login id, the Noah id is a public property, so callers can read back the
		/// value that was sent.
		/// </summary>
		public string paramNoahId { get; private set; }
		public string resultLoginId { get; private set; }
		public string resultUserId { get; private set; }
		public string resultNickName { get; private set; }
		public bool resultAgreementFlg { get; private set; }
		public string resultTransferCode { get; private set; }
		public int resultNumBuyRedRings { get; private set; }
		public int resultRefundStatus { get; private set; }
		public int resultServiceStatus { get; private set; }
		public long resultTotalPlaytime { get; private set; }
		public string resultSessionId { get; private set; }
		public long resultEnergyRefreshTime { get; private set; }
		public ServerItemState resultInviteBaseIncentive { get; private set; }
		public bool resultIsBeforeRank { get; private set; }

		public int resultNumTutorial
		{
			get { return m_tutorials.Count; }
		}

		public int resultNumCampaign
		{
			get { return m_campaigns.Count; }
		}

		public int resultNumPresent
		{
			get { return m_presents.Count; }
		}

		/// <summary>
		/// Each accessor takes an index from 0 to its matching count minus 1; List&lt;T&gt; throws
		/// ArgumentOutOfRangeException outside that range.
		/// </summary>
		public ServerTutorialData GetTutorialData(int index)
		{
			return m_tutorials[index];
		}

		public ServerCampaignData GetCampaignData(int index)
		{
			return m_campaigns[index];
		}

		public ServerPresentState GetPresentData(int index)
		{
			return m_presents[index];
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerLogin", m_loginId, paramNoahId);
		}

		protected override void DoRequest()
		{
			SetAction("Login/login");
			WriteActionParamValue("loginId", m_loginId);
			WriteActionParamValue("noahId", paramNoahId);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultLoginId = (string)jdata["loginId"];
			resultUserId = (string)jdata["userId"];
			resultNickName = (string)jdata["nickName"];
			resultAgreementFlg = (bool)jdata["agreementFlg"];
			resultTransferCode = (string)jdata["transferCode"];
			resultNumBuyRedRings = (int)jdata["numBuyRedRings"];
			resultRefundStatus = (int)jdata["refundStatus"];
			resultServiceStatus = (int)jdata["serviceStatus"];
			resultTotalPlaytime = (long)jdata["totalPlaytime"];
			resultSessionId = (string)jdata["sessionId"];
			resultEnergyRefreshTime = (long)jdata["energyRefreshTime"];
			resultInviteBaseIncentive = ReadItemState(jdata["inviteBaseIncentive"]);
			resultIsBeforeRank = (bool)jdata["isBeforeRank"];
			JsonData tutorials = jdata["tutorials"];
			for (int i = 0; i < tutorials.Count; i++)
			{
				ServerTutorialData tutorial = new ServerTutorialData();
				tutorial.id = (int)tutorials[i]["id"];
				tutorial.isComplete = (bool)tutorials[i]["isComplete"];
				m_tutorials.Add(tutorial);
			}
			JsonData campaigns = jdata["campaigns"];
			for (int i = 0; i < campaigns.Count; i++)
			{
				JsonData content = campaigns[i]["content"];
				ServerCampaignData campaign = new ServerCampaignData();
				// The JSON int is cast to Constants.Campaign.emType without a range check, so an
				// unknown number becomes an unnamed enum value.
				campaign.m_type = (Constants.Campaign.emType)(int)campaigns[i]["type"];
				campaign.m_id = (int)campaigns[i]["id"];
				// content may be a JSON double or an int: 1.5 is read as a double and narrowed to
				// 1.5f, while 3 is read as an int and widened to 3.0f.
				campaign.fContent = content.IsDouble ? (float)(double)content : (int)content;
				campaign.m_beginDate = (long)campaigns[i]["beginDate"];
				campaign.m_endDate = (long)campaigns[i]["endDate"];
				m_campaigns.Add(campaign);
			}
			JsonData presents = jdata["presents"];
			for (int i = 0; i < presents.Count; i++)
			{
				// Presents are parsed with ReadPresentState, the same reader the message list uses
				// for operator presents.
				m_presents.Add(ReadPresentState(presents[i]));
			}
		}
	}
}
