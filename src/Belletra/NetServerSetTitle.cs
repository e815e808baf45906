/*
 * Sends the title id given at construction to Player/setTitle as titleId and raises ServerSetTitle
 * with it; paramTitleId stays readable after the request.
 */
namespace Belletra
{
	/// <summary>
	/// Shows one of the player's titles.
	/// </summary>
	public class NetServerSetTitle : NetBase
	{
		public NetServerSetTitle(int titleId)
		{
			paramTitleId = titleId;
		}

		public int paramTitleId { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerSetTitle", paramTitleId);
		}

		protected override void DoRequest()
		{
			SetAction("Player/setTitle");
			WriteActionParamValue("titleId", paramTitleId);
		}
	}
}
