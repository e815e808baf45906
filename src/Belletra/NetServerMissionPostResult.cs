/*
 * Sends six run values to Mission/postResult in constructor order and passes the same values to
 * the dispatched ServerMissionPostResult event. From the reply it reads the player state and three
 * ints: the released character, the best score and the next mission. It then builds one
 * ServerMissionIncentiveData for each element of incentives. Unlike the other run values, grade is
 * an int, not a long.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Posts the result of the started mission run; a run with stars that was not closed clears
	/// the mission. The reply holds the player state, a character the clear released, the best
	/// score, the rewards and the next mission.
	/// </summary>
	public class NetServerMissionPostResult : NetBase
	{
		private long m_score;
		private long m_distance;
		private long m_numRings;
		private long m_numRedStarRings;
		private bool m_closed;
		private int m_grade;

		public NetServerMissionPostResult(long score, long distance, long numRings, long numRedStarRings, bool closed, int grade)
		{
			m_score = score;
			m_distance = distance;
			m_numRings = numRings;
			m_numRedStarRings = numRedStarRings;
			m_closed = closed;
			m_grade = grade;
			// The reward list exists from construction, so it reads as empty, not null, before a
			// reply.
			resultMissionIncentiveList = new List<ServerMissionIncentiveData>();
		}

		public ServerPlayerState resultPlayerState { get; private set; }
		public int resultReleaseCharacterId { get; private set; }
		public int resultBestScore { get; private set; }
		public List<ServerMissionIncentiveData> resultMissionIncentiveList { get; private set; }
		public int resultNextMissionId { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerMissionPostResult", m_score, m_distance, m_numRings, m_numRedStarRings, m_closed, m_grade);
		}

		protected override void DoRequest()
		{
			SetAction("Mission/postResult");
			WriteActionParamValue("score", m_score);
			WriteActionParamValue("distance", m_distance);
			WriteActionParamValue("numRings", m_numRings);
			WriteActionParamValue("numRedStarRings", m_numRedStarRings);
			WriteActionParamValue("closed", m_closed);
			WriteActionParamValue("grade", m_grade);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
			// releaseCharacterId and nextMissionId are read with no check, so the reply must
			// include both keys as ints on every success.
			resultReleaseCharacterId = (int)jdata["releaseCharacterId"];
			resultBestScore = (int)jdata["bestScore"];
			resultNextMissionId = (int)jdata["nextMissionId"];
			JsonData incentives = jdata["incentives"];
			// Each reward keeps its item id, count and grade; an empty incentives array leaves the
			// list empty.
			for (int i = 0; i < incentives.Count; i++)
			{
				ServerMissionIncentiveData incentive = new ServerMissionIncentiveData();
				incentive.m_itemId = (int)incentives[i]["itemId"];
				incentive.m_num = (int)incentives[i]["num"];
				incentive.m_grade = (int)incentives[i]["grade"];
				resultMissionIncentiveList.Add(incentive);
			}
		}
	}
}
