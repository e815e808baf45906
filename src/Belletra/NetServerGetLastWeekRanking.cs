using LitJson;

namespace Belletra
{
	/// <summary>
	/// Fetches the player's rank and points in the last ended event, 0 and 0 when the player was
	/// not in it.
	/// </summary>
	public class NetServerGetLastWeekRanking : NetBase
	{
		public int resultOrder { get; private set; }
		public int resultPoint { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerGetLastWeekRanking");
		}

		protected override void DoRequest()
		{
			SetAction("Event/getLastWeekRanking");
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			resultOrder = (int)jdata["order"];
			resultPoint = (int)jdata["point"];
		}
	}
}
