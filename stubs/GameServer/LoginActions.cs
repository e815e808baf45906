// Game-server stand-in: login, terms and account transfer.
using System;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Login/login makes an account for an empty login id and refuses an unknown one; both logins
	/// open a new session, which ends the user's previous one.
	/// </summary>
	public static class LoginActions
	{
		public static object Login(World world, User user, JsonData param)
		{
			user = Find(world, param, true);
			return new
			{
				loginId = user.LoginId,
				userId = user.UserId,
				nickName = user.NickName,
				agreementFlg = user.AgreementFlg,
				transferCode = user.TransferCode,
				numBuyRedRings = user.NumBuyRedRings,
				refundStatus = world.RefundStatus,
				serviceStatus = world.ServiceStatus,
				totalPlaytime = user.TotalPlaytime,
				sessionId = user.SessionId,
				energyRefreshTime = world.EnergyRefreshTime,
				inviteBaseIncentive = World.ItemJson(world.InviteBaseIncentive),
				isBeforeRank = IsBeforeRank(world, user),
				tutorials = world.TutorialIds.Select(id => new { id = id, isComplete = user.CompletedTutorials.Contains(id) }).ToList(),
				campaigns = world.Campaigns.Select(c => new { type = c.Type, id = c.Id, content = c.Content, beginDate = c.Begin, endDate = c.End }).ToList(),
				presents = user.Presents.Select(p => new { itemId = p.ItemId, num = p.Num, additionalInfo1 = 0, additionalInfo2 = 0 }).ToList(),
			};
		}

		public static object ReLogin(World world, User user, JsonData param)
		{
			return new { sessionId = Find(world, param, false).SessionId };
		}

		public static object ChkAgreementNotice(World world, User user, JsonData param)
		{
			user.AgreementFlg = false;
			return new { };
		}

		public static object SetTransferPassword(World world, User user, JsonData param)
		{
			string password = World.Text(param, "password");
			if (password.Length == 0)
			{
				throw new Refused(Status.OtherError, "empty password");
			}
			user.TransferPassword = password;
			return new { };
		}

		public static object GetTransferData(World world, User user, JsonData param)
		{
			return new { transferCode = user.TransferCode };
		}

		/// <summary>
		/// Hands over the login id of the account whose transfer code and password match.
		/// </summary>
		public static object Transfer(World world, User user, JsonData param)
		{
			string code = World.Text(param, "transferCode");
			string password = World.Text(param, "password");
			User owner = world.Users.Find(u => u.TransferCode == code && u.TransferPassword != null && u.TransferPassword == password);
			if (owner == null)
			{
				throw new Refused(Status.FailedTakeoverAccount, "no account with that code and password");
			}
			return new { loginId = owner.LoginId };
		}

		/// <summary>
		/// The user of the login id (a new one for an empty id, when allowed), with a new session.
		/// </summary>
		private static User Find(World world, JsonData param, bool mayCreate)
		{
			string loginId = World.Text(param, "loginId");
			User user = (loginId.Length == 0 && mayCreate) ? world.NewUser(World.Text(param, "noahId")) : world.Users.Find(u => u.LoginId == loginId);
			if (user == null)
			{
				throw new Refused(Status.OtherError, "unknown login id " + loginId);
			}
			user.NoahId = World.Text(param, "noahId");
			if (user.SessionId != null)
			{
				user.EndedSessions.Add(user.SessionId);
			}
			user.SessionId = Guid.NewGuid().ToString("N");
			user.SeqNums.Clear();
			return user;
		}

		/// <summary>
		/// True while the user's rank in the event that ended last is still to be fetched.
		/// </summary>
		private static bool IsBeforeRank(World world, User user)
		{
			GameEvent last = world.LastEndedEvent();
			return last != null && last.Points.ContainsKey(user.UserId) && user.SeenRankingEventId != last.Id;
		}
	}
}
