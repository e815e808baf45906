// Game-server stand-in: notices and the message box.
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Notices, the message box, and the debug action that sends players a message.
	/// </summary>
	public static class MessageActions
	{
		/// <summary>
		/// Every notice; the client keeps those inside their period.
		/// </summary>
		public static object GetNoticeInfo(World world, User user, JsonData param)
		{
			return new { notices = world.Notices.Select(n => new { id = n.Id, priority = n.Priority, message = n.Message, start = n.Start, end = n.End, dispType = n.DispType }).ToList() };
		}

		/// <summary>
		/// The player's messages and the operator messages not yet expired.
		/// </summary>
		public static object GetMessageList(World world, User user, JsonData param)
		{
			long now = World.Now();
			return new
			{
				messages = user.Messages.Select((text, index) => new { messageId = index + 1 }).ToList(),
				operatorMessages = world.OperatorMessages.Where(m => m.ExpireTime > now).Select(m => new
				{
					messageId = m.Id,
					title = m.Title,
					content = m.Content,
					expireTime = m.ExpireTime,
					present = new { itemId = m.Present.ItemId, num = m.Present.Num, additionalInfo1 = 0, additionalInfo2 = 0 },
				}).ToList(),
			};
		}

		/// <summary>
		/// Debug/addPMessage: a known sender puts the message in the box of each listed user id
		/// that exists.
		/// </summary>
		public static object AddPMessage(World world, User user, JsonData param)
		{
			if (world.FindByUserId(World.Text(param, "guidFrom")) == null)
			{
				throw new Refused(Status.OtherError, "unknown sender");
			}
			JsonData guidTo = param["guidTo"];
			for (int i = 0; i < guidTo.Count; i++)
			{
				User to = world.FindByUserId((string)guidTo[i]);
				if (to != null)
				{
					to.Messages.Add(World.Text(param, "message"));
				}
			}
			return new { };
		}
	}
}
