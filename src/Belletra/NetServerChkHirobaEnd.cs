/*
 * Asks the server to check ended rooms and turns each element of the reply's incentives array into
 * a ServerMultiPlayRankingIncentive, which it appends to resultIncentiveList.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Collects the ranking rewards of the ended rooms the player ran in, one entry a room.
	/// </summary>
	public class NetServerChkHirobaEnd : NetBase
	{
		public NetServerChkHirobaEnd()
		{
			// The list is created here, so callers see an empty list rather than null before a
			// reply; DoDidSuccess only appends to it.
			resultIncentiveList = new List<ServerMultiPlayRankingIncentive>();
		}

		public List<ServerMultiPlayRankingIncentive> resultIncentiveList { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerChkHirobaEnd");
		}

		protected override void DoRequest()
		{
			SetAction("Multi/chkHirobaEnd");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			JsonData incentives = jdata["incentives"];
			// An empty incentives array leaves the list empty, and each of the seven fields is an
			// explicit int or string cast, so every entry must carry all of them.
			for (int i = 0; i < incentives.Count; i++)
			{
				ServerMultiPlayRankingIncentive incentive = new ServerMultiPlayRankingIncentive();
				incentive.ruleId = (int)incentives[i]["ruleId"];
				incentive.grade = (int)incentives[i]["grade"];
				incentive.score = (int)incentives[i]["score"];
				incentive.itemId = (int)incentives[i]["itemId"];
				incentive.numItem = (int)incentives[i]["numItem"];
				incentive.name = (string)incentives[i]["name"];
				incentive.dailyFlg = (int)incentives[i]["dailyFlg"];
				resultIncentiveList.Add(incentive);
			}
		}
	}
}
