/*
 * Carries the seven run values from the constructor into both the dispatched ServerEventPostResult
 * event and the Event/postResult parameters, in the same order. From the reply it reads the player
 * state and event data through the readers inherited from NetBase, then appends each title id to
 * resultTitleIdList.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Posts the result of the started event run; the event's type picks the value that counts.
	/// The reply holds the player state, the new points and the titles the points earned.
	/// </summary>
	public class NetServerEventPostResult : NetBase
	{
		private long m_score;
		private long m_distance;
		private long m_time;
		private long m_numRings;
		private long m_enemy;
		private long m_pearl;
		private bool m_closed;

		public NetServerEventPostResult(long score, long distance, long time, long numRings, long enemy, long pearl, bool closed)
		{
			m_score = score;
			m_distance = distance;
			m_time = time;
			m_numRings = numRings;
			m_enemy = enemy;
			m_pearl = pearl;
			m_closed = closed;
			// The title list exists from construction on, so it reads as empty, not null, until a
			// reply is parsed.
			resultTitleIdList = new List<int>();
		}

		public ServerPlayerState resultPlayerState { get; private set; }
		public ServerEventData resultEventData { get; private set; }
		public List<int> resultTitleIdList { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerEventPostResult", m_score, m_distance, m_time, m_numRings, m_enemy, m_pearl, m_closed);
		}

		protected override void DoRequest()
		{
			SetAction("Event/postResult");
			WriteActionParamValue("score", m_score);
			WriteActionParamValue("distance", m_distance);
			WriteActionParamValue("time", m_time);
			WriteActionParamValue("numRings", m_numRings);
			WriteActionParamValue("enemy", m_enemy);
			WriteActionParamValue("pearl", m_pearl);
			WriteActionParamValue("closed", m_closed);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
			resultEventData = ReadEventData(jdata["eventData"]);
			JsonData titleIds = jdata["titleIds"];
			// Each element of titleIds is cast to int; an empty array adds nothing, and parsing a
			// second reply would append to the earlier ids.
			for (int i = 0; i < titleIds.Count; i++)
			{
				resultTitleIdList.Add((int)titleIds[i]);
			}
		}
	}
}
