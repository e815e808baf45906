/*
 * Sends the nickname given at construction to Player/setNickname as the nickname parameter and
 * raises ServerSetNickname with it; this class reads nothing from the reply.
 */
namespace Belletra
{
	/// <summary>
	/// Sets the player's nickname.
	/// </summary>
	public class NetServerSetNickname : NetBase
	{
		public NetServerSetNickname(string nickname)
		{
			paramNickname = nickname;
		}

		public string paramNickname { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerSetNickname", paramNickname);
		}

		protected override void DoRequest()
		{
			SetAction("Player/setNickname");
			WriteActionParamValue("nickname", paramNickname);
		}
	}
}
