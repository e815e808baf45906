/*
 * Plain record holding a name, nine int parameters and eight reserve ints, each read and written
 * by index.
 */
namespace Belletra {

	public class DbReductionDevice {
		public const int ParamCount = 9;
		public const int ReserveCount = 8;
        private string mName;
        private int[] mParam;
        private int[] mReserve;

		public DbReductionDevice() {
				mParam = new int[ParamCount];
				mReserve = new int[ReserveCount];
		}

        public string Name {
			get { return this.mName; }
			set { this.mName = value; }
		}

		/// <summary>
		/// The accessors hit the arrays directly, so indexes outside 0 to 8 for parameters or 0 to
		/// 7 for reserves throw.
		/// </summary>
		public int GetParam(int index) {
			return this.mParam[index];
		}

		public void SetParam(int index, int value) {
			this.mParam[index] = value;
		}

		public int GetReserve(int index) {
			return this.mReserve[index];
		}

		public void SetReserve(int index, int value) {
			this.mReserve[index] = value;
		}

	}
}
