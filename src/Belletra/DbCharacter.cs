namespace Belletra {

	/// <summary>
	/// One row of the character table; open and close times are raw longs, their unit is set by
	/// whoever fills them.
	/// </summary>
	public class DbCharacter {
		/// <summary>
		/// 予備カラムのサイズ
		/// </summary>
		public const int ReserveCount = 5;

		/// <summary>
		/// フィールド ID
		/// </summary>
		private int mId;

		/// <summary>
		/// フィールド 解放時刻
		/// </summary>
		private long mOpenDate;

		/// <summary>
		/// フィールド 施錠時刻
		/// </summary>
		private long mCloseDate;

		/// <summary>
		/// フィールド 予備
		/// </summary>
		private int[] mReserve;

		public DbCharacter() {
			mReserve = new int[ReserveCount];
		}

		/// <summary>
		/// プロパティ ID
		/// </summary>
		public int Id {
			get { return this.mId; }
			set { this.mId = value; }
		}

		/// <summary>
		/// プロパティ 解放時刻
		/// </summary>
		public long OpenDate {
			get { return this.mOpenDate; }
			set { this.mOpenDate = value; }
		}

		/// <summary>
		/// プロパティ 施錠時刻
		/// </summary>
		public long CloseDate {
			get { return this.mCloseDate; }
			set { this.mCloseDate = value; }
		}

		/// <summary>
		/// プロパティ 予備
		/// </summary>
		public int GetReserve(int index) {
			return this.mReserve[index];
		}

		public void SetReserve(int index, int value) {
			this.mReserve[index] = value;
		}
	}
}
