namespace Belletra {

	/// <summary>
	/// One row of the ability table; IsExistParam is a flag kept as a byte.
	/// </summary>
	public class DbAbility {
		/// <summary>
		/// 予備カラムのサイズ
		/// </summary>
		public const int ReserveCount = 5;

		/// <summary>
		/// フィールド ID
		/// </summary>
		private int mId;

		/// <summary>
		/// フィールド しきい値が存在しているレベルかどうか
		/// </summary>
		private byte mIsExistParam;

		/// <summary>
		/// フィールド 予備
		/// </summary>
		private int[] mReserve;

		public DbAbility() {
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
		/// プロパティ IsExistParam
		/// </summary>
		public byte IsExistParam {
			get { return this.mIsExistParam; }
			set { this.mIsExistParam = value; }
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
