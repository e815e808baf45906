/// <summary>
/// Logs in with the given login id and Noah id and, on success, fills several shared
/// ServerInterface states from the reply before announcing it. Login, setting, tutorial, campaign
/// and present data are all written first. Because the success event carries no arguments, its
/// handlers read these values from ServerInterface. On failure only the status code is sent and
/// none of this shared state is touched.
/// </summary>
public class ServerLogin
{
	private const string SuccessEvent = "ServerLogin_Succeeded";
	private const string FailEvent = "ServerLogin_Failed";
	public ServerLogin()
	{
	}
	public static System.Collections.IEnumerator Process(string loginId, string noahId)
	{
		Belletra.NetServerLogin net = new Belletra.NetServerLogin(loginId, noahId);
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			ServerLoginState loginState = ServerInterface.LoginState;
			loginState.m_loginId = net.resultLoginId;
			loginState.m_userId = net.resultUserId;
			// The Noah id comes from the request's parameter, not from a result field.
			loginState.m_noahId = net.paramNoahId;
			loginState.m_nickName = net.resultNickName;
			loginState.m_agreementFlg = net.resultAgreementFlg;
			loginState.transferCode = net.resultTransferCode;
			loginState.numBuyRedRings = net.resultNumBuyRedRings;
			loginState.refundStatus = net.resultRefundStatus;
			loginState.serviceStatus = net.resultServiceStatus;
			// Saves the reply's login and user ids as an alternate id pair, and stores the total
			// play time in player stats.
			SocialPlatform.SaveAltId(net.resultLoginId, net.resultUserId);
			PlayerStats.TotalPlayTime = net.resultTotalPlaytime;
			UnityEngine.Debug.Log("call Pnote.Register userID=" + loginState.m_userId + " noahId=" + loginState.m_noahId);
			// Register is given the user id and Noah id that were just stored in the login state.
			// The session id is written only after this call.
			Belletra.Pnote.Register(loginState.m_userId, loginState.m_noahId);
			loginState.sessionId = net.resultSessionId;
			ServerSettingState settingState = ServerInterface.SettingState;
			settingState.m_energyRefreshTime = net.resultEnergyRefreshTime;
			settingState.m_invitBaseIncentive = net.resultInviteBaseIncentive;
			settingState.m_isBeforeRank = net.resultIsBeforeRank;
			ServerTutorialState tutorialState = ServerInterface.TutorialState;
			// Tutorial state is cleared before it is filled, so afterwards it holds exactly the
			// reply's tutorial entries.
			tutorialState.Clear();
			int i = 0;
			while (i < net.resultNumTutorial)
			{
				ServerTutorialData tutorialData = net.GetTutorialData(i);
				tutorialState.Add(tutorialData);
				i++;
			}
			// Campaign state is not cleared here. Each entry in the reply is passed to
			// RegistCampaign on top of whatever the state already holds.
			ServerCampaignState campaignState = ServerInterface.CampaignState;
			int resultNumCampaign = net.resultNumCampaign;
			int campaignIndex = 0;
			while (campaignIndex < resultNumCampaign)
			{
				ServerCampaignData campaignData = net.GetCampaignData(campaignIndex);
				campaignState.RegistCampaign(campaignData);
				campaignIndex++;
			}
			System.Collections.Generic.List<ServerPresentState> presentList = ServerInterface.PresentList;
			// The present list is emptied and rebuilt. With zero presents in the reply it is left
			// empty.
			presentList.Clear();
			int resultNumPresent = net.resultNumPresent;
			int presentIndex = 0;
			while (presentIndex < resultNumPresent)
			{
				ServerPresentState presentData = net.GetPresentData(presentIndex);
				presentList.Add(presentData);
				presentIndex++;
			}
			EventDispatch.GenerateEvent(ServerLogin.SuccessEvent);
		}
		else
		{
			EventDispatch.GenerateEvent(ServerLogin.FailEvent, net.resultStCd);
		}
	}
}
