// Game-server stand-in: how an action refuses a request.
using System;

namespace GameServer
{
	/// <summary>
	/// Thrown by an action that refuses the request; the reply carries its status.
	/// </summary>
	public class Refused : Exception
	{
		public Status Status;

		public Refused(Status status, string reason) : base(reason)
		{
			Status = status;
		}
	}
}
