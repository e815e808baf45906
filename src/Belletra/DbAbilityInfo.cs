namespace Belletra
{
	/// <summary>
	/// How an ability's value reads: paramType 0 on/off, 1 or 2 a count, 3 a coefficient,
	/// 4 a distance, 5 a time.
	/// </summary>
	public class DbAbilityInfo
	{
		public int paramType;
	}
}
