/*
 * Sends the birth year and month given at construction to Player/setBirthday as the year and month
 * parameters; the same pair goes out with the ServerSetBirth event.
 */
namespace Belletra
{
	/// <summary>
	/// Sets the player's birth year and month.
	/// </summary>
	public class NetServerSetBirth : NetBase
	{
		private int m_year;
		private int m_month;

		public NetServerSetBirth(int year, int month)
		{
			m_year = year;
			m_month = month;
		}

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerSetBirth", m_year, m_month);
		}

		protected override void DoRequest()
		{
			SetAction("Player/setBirthday");
			WriteActionParamValue("year", m_year);
			WriteActionParamValue("month", m_month);
		}
	}
}
