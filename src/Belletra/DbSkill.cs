namespace Belletra
{
	/// <summary>
	/// One row of the skill table: its level and the 11 skill parameters.
	/// </summary>
	public class DbSkill
	{
		private int[] mParam = new int[11];

		public int Level { get; set; }

		public void SetParam(int index, int value)
		{
			mParam[index] = value;
		}

		public int GetParam(int index)
		{
			return mParam[index];
		}
	}
}
