/*
 * Holds one road pattern as ten public ints that the constructor copies over one for one.
 * DbManager.GetRoadPattern copies out all of them except id, in speed, curve and length order, as
 * its nine values.
 */
namespace Belletra
{
	/// <summary>
	/// One road pattern: its speed, curve and length, each as basic, min and max.
	/// </summary>
	public class DbRoadPatternInfo
	{
		/// <summary>
		/// Left out of the nine values that GetRoadPattern returns.
		/// </summary>
		public int id;
		public int basic_speed;
		public int min_speed;
		public int max_speed;
		public int basic_curve;
		public int min_curve;
		public int max_curve;
		public int basic_length;
		public int min_length;
		public int max_length;

		public DbRoadPatternInfo(int id, int basic_speed, int min_speed, int max_speed, int basic_curve,
		                         int min_curve, int max_curve, int basic_length, int min_length, int max_length)
		{
			this.id = id;
			this.basic_speed = basic_speed;
			this.min_speed = min_speed;
			this.max_speed = max_speed;
			this.basic_curve = basic_curve;
			this.min_curve = min_curve;
			this.max_curve = max_curve;
			this.basic_length = basic_length;
			this.min_length = min_length;
			this.max_length = max_length;
		}
	}
}
