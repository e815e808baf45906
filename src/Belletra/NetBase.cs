using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// A request to the game server. The subclass names its action and writes its parameters;
	/// Request posts them as JSON to Env.ActionServerURL + action, with the session id and the next
	/// sequence number of ServerInterface.LoginState, and returns at once. The queries poll the
	/// reply: its status becomes resultStCd and, when Ok, its parameters go to DoDidSuccess.
	/// </summary>
	public abstract class NetBase
	{
		/// <summary>
		/// Seconds of real time a request waits for its reply.
		/// </summary>
		private const float TimeOut = 30f;

		private enum State
		{
			Idle,
			Executing,
			Succeeded,
			Failed,
		}

		private State m_state = State.Idle;
		private string m_action;
		private JsonData m_param;
		private WWW m_www;
		private float m_startTime;
		private bool m_isNotReachable;
		private bool m_isTimeOut;

		public ServerInterface.StatusCode resultStCd { get; private set; }

		/// <summary>
		/// The message of a Maintenance reply; empty until one comes.
		/// </summary>
		public string maintenanceMessage { get; private set; } = string.Empty;

		/// <summary>
		/// Sends the request; the Is... queries tell how it went.
		/// </summary>
		public void Request()
		{
			m_param = new JsonData();
			m_param.SetJsonType(JsonType.Object);
			DoRequest();

			ServerLoginState loginState = ServerInterface.LoginState;
			loginState.seqNum++;
			JsonData body = new JsonData();
			body["sessionId"] = loginState.sessionId ?? string.Empty;
			body["seqNum"] = (long)loginState.seqNum;
			body["version"] = Env.serverVersion;
			body["param"] = m_param;
			m_www = new WWW(Env.ActionServerURL + m_action, Encoding.UTF8.GetBytes(body.ToJson()), null);
			m_startTime = Time.realtimeSinceStartup;
			m_isNotReachable = false;
			m_isTimeOut = false;
			m_state = State.Executing;

			if (CommunicationErrorWatcher.Instance != null)
			{
				CommunicationErrorWatcher.Instance.AddWatchList(this);
			}
		}

		/// <summary>
		/// Sends the request again, for the error watcher's retry; a request with a wrapper raises
		/// the wrapper's event instead, so that its listeners hear the answer.
		/// </summary>
		public virtual void GenerateRequest()
		{
			Request();
		}

		public bool IsExecuting()
		{
			Poll();
			return m_state == State.Executing;
		}

		public bool IsSucceeded()
		{
			Poll();
			return m_state == State.Succeeded;
		}

		public bool IsFailed()
		{
			Poll();
			return m_state == State.Failed;
		}

		/// <summary>
		/// Failed in a way no caller handles by its status: no reply, no reply in time,
		/// OtherError, a session or client version the server no longer accepts, a reset the
		/// server asks for, or the end of the service.
		/// </summary>
		public bool IsUnavailableFailed()
		{
			return IsFailed() && (resultStCd == ServerInterface.StatusCode.OtherError || IsMultipleLoginFailed() || IsNeededLoginFailed() || IsRequestReset() || IsServiceStop());
		}

		/// <summary>
		/// The server could not be reached, or did not answer with a reply.
		/// </summary>
		public bool IsNotReachability()
		{
			return IsFailed() && m_isNotReachable;
		}

		public bool IsNoAccessTimeOut()
		{
			return IsFailed() && m_isTimeOut;
		}

		public bool IsMaintenance()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.Maintenance;
		}

		/// <summary>
		/// The server waits for the game to reset (WaitingReset).
		/// </summary>
		public bool IsWaitingReset()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.WaitingReset;
		}

		/// <summary>
		/// The session was ended by a newer login elsewhere.
		/// </summary>
		public bool IsMultipleLoginFailed()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.MultipleLogin;
		}

		/// <summary>
		/// The server does not know the session, or no longer accepts the client's version (which
		/// calls for a login once updated).
		/// </summary>
		public bool IsNeededLoginFailed()
		{
			return IsFailed() && (resultStCd == ServerInterface.StatusCode.NeededLogin || IsNeededVersionUpdate());
		}

		public bool IsNeededVersionUpdate()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.NeededVersionUpdate;
		}

		/// <summary>
		/// The server asks the game to reset (RequestReset).
		/// </summary>
		public bool IsRequestReset()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.RequestReset;
		}

		/// <summary>
		/// The service has ended (ServiceStop).
		/// </summary>
		public bool IsServiceStop()
		{
			return IsFailed() && resultStCd == ServerInterface.StatusCode.ServiceStop;
		}

		/// <summary>
		/// Names the action and writes the parameters.
		/// </summary>
		protected abstract void DoRequest();

		/// <summary>
		/// Reads the parameters of a reply with status Ok.
		/// </summary>
		protected virtual void DoDidSuccess(JsonData jdata)
		{
		}

		/// <summary>
		/// What a subclass does on success without a server; every request here goes to one.
		/// </summary>
		protected virtual void DoDidSuccessEmulation()
		{
		}

		protected void SetAction(string action)
		{
			m_action = action;
		}

		protected void WriteActionParamValue(string key, object value)
		{
			m_param[key] = (value == null) ? null : new JsonData(value);
		}

		protected void WriteActionParamArray(string key, List<object> values)
		{
			JsonData array = new JsonData();
			array.SetJsonType(JsonType.Array);
			foreach (object value in values)
			{
				array.Add(new JsonData(value));
			}
			m_param[key] = array;
		}

		protected static ServerPlayerState ReadPlayerState(JsonData jdata)
		{
			ServerPlayerState state = new ServerPlayerState();
			state.m_missionMapId = (int)jdata["missionMapId"];
			state.m_prevMissionMapId = (int)jdata["prevMissionMapId"];
			state.m_prevMissionId = (int)jdata["prevMissionId"];
			state.m_selectCharacterId = (int)jdata["selectCharacterId"];
			state.m_titleId = (int)jdata["titleId"];
			state.m_numUnreadMessages = (int)jdata["numUnreadMessages"];
			JsonData characters = jdata["characters"];
			for (int i = 0; i < characters.Count; i++)
			{
				ServerCharacterState chara = new ServerCharacterState();
				chara.Status = (ServerCharacterState.CharacterStatus)(int)characters[i]["status"];
				JsonData skills = characters[i]["skills"];
				for (int j = 0; j < skills.Count; j++)
				{
					ServerSkillData skill = new ServerSkillData();
					skill.skillId = (int)skills[j]["skillId"];
					skill.level = (int)skills[j]["level"];
					chara.SkillList.Add(skill);
				}
				state.m_characterStates.Add(chara);
			}
			return state;
		}

		/// <summary>
		/// An item and its count, or null for a null reply.
		/// </summary>
		protected static ServerItemState ReadItemState(JsonData jdata)
		{
			if (jdata == null)
			{
				return null;
			}
			ServerItemState item = new ServerItemState();
			item.m_itemId = (int)jdata["itemId"];
			item.m_num = (int)jdata["num"];
			return item;
		}

		protected static ServerPresentState ReadPresentState(JsonData jdata)
		{
			ServerPresentState present = new ServerPresentState();
			ReadItemState(jdata).CopyTo(present);
			present.m_additionalInfo1 = (int)jdata["additionalInfo1"];
			present.m_additionalInfo2 = (int)jdata["additionalInfo2"];
			return present;
		}

		protected static ServerEventData ReadEventData(JsonData jdata)
		{
			ServerEventData eventData = new ServerEventData();
			eventData.type = (int)jdata["type"];
			eventData.point = (int)jdata["point"];
			return eventData;
		}

		protected static ServerHirobaData ReadHirobaData(JsonData jdata)
		{
			ServerHirobaData hiroba = new ServerHirobaData();
			hiroba.hirobaId = (int)jdata["hirobaId"];
			hiroba.name = (string)jdata["name"];
			hiroba.hirobaEndDt = (int)jdata["hirobaEndDt"];
			hiroba.numJoin = (int)jdata["numJoin"];
			hiroba.numMaxJoin = (int)jdata["numMaxJoin"];
			hiroba.ruleId = (int)jdata["ruleId"];
			hiroba.incentiveData = ReadItemState(jdata["incentive"]);
			hiroba.incentiveFlg = (int)jdata["incentiveFlg"];
			hiroba.incentiveDataRanking = ReadItemState(jdata["incentiveRanking"]);
			hiroba.incentiveFlgRanking = (int)jdata["incentiveFlgRanking"];
			hiroba.dailyFlg = (int)jdata["dailyFlg"];
			return hiroba;
		}

		/// <summary>
		/// Takes the reply once it has come, or gives up after TimeOut.
		/// </summary>
		private void Poll()
		{
			if (m_state != State.Executing)
			{
				return;
			}
			if (!m_www.isDone)
			{
				if (Time.realtimeSinceStartup - m_startTime > TimeOut)
				{
					m_www.Dispose();
					m_isTimeOut = true;
					resultStCd = ServerInterface.StatusCode.OtherError;
					m_state = State.Failed;
				}
				return;
			}
			JsonData reply = null;
			try
			{
				reply = (m_www.error == null) ? JsonMapper.ToObject(m_www.text) : null;
			}
			catch (JsonException)
			{
			}
			if (reply == null)
			{
				m_isNotReachable = true;
				resultStCd = ServerInterface.StatusCode.OtherError;
				m_state = State.Failed;
				return;
			}
			long serverTime = (long)reply["serverTime"];
			if (BelletraComponents.Instance != null)
			{
				BelletraComponents.Instance.LastNetServerTime = serverTime;
				BelletraComponents.Instance.TimeDifference = serverTime - Utility.GetCurrentUnixTime();
			}
			ServerParam.updateListVersion = (int)reply["updateListVersion"];
			resultStCd = (ServerInterface.StatusCode)(int)reply["statusCode"];
			if (resultStCd == ServerInterface.StatusCode.Ok)
			{
				DoDidSuccess(reply["param"]);
				m_state = State.Succeeded;
			}
			else if (resultStCd == ServerInterface.StatusCode.Maintenance)
			{
				maintenanceMessage = (string)reply["param"]["message"];
				m_state = State.Failed;
			}
			else
			{
				m_state = State.Failed;
			}
		}
	}
}
