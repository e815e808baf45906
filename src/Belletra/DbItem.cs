/*
 * Plain record for one item row: its id, the ability it grants with that ability's value, a list
 * ordering priority, and a fixed array of four reserve ints.
 */
namespace Belletra {

	public class DbItem {
		public const int ReserveCount = 4;

		private int mId;
		private int mAbilityId;
		private int mAbilityValue;
		private int mListPriority;
		private int[] mReserve;

		public DbItem()
		{
				mReserve = new int[ReserveCount];
		}

		public int Id {
			get { return this.mId; }
			set { this.mId = value; }
		}

		public int AbilityId {
			get { return this.mAbilityId; }
			set { this.mAbilityId = value; }
		}

		public int AbilityValue {
			get { return this.mAbilityValue; }
			set { this.mAbilityValue = value; }
		}

		public int ListPriority {
			get { return this.mListPriority; }
			set { this.mListPriority = value; }
		}
		/// <summary>
		/// The reserve accessors index the array directly, so an index outside 0 to 3 throws.
		/// </summary>
		public int GetReserve(int index) {
			return this.mReserve[index];
		}
		public void SetReserve(int index, int value) {
			this.mReserve[index] = value;
		}
	}
}
