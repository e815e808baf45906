/*
 * Plain record for one mission row: id, difficulty, a spring value, two star values, and a fixed
 * set of Terms entries that each hold a type, a target and a limit.
 */
namespace Belletra {

	public class DbMission {
		private const int TermsCount = 4*3;

		private int mId;
		private int mDifficulty;
		private int mSpring;
		private int mStar2;
		private int mStar3;
		private Terms[] mTerms;

		public DbMission() {
				// TermsCount counts 4 terms of 3 values, so the array holds 12 / 3 = 4 Terms. Each
				// one is created up front, so GetTerms returns an object until SetTerms stores
				// something else.
				mTerms = new Terms[TermsCount / 3];
			for (int i = 0; i < mTerms.Length; ++i) {
				mTerms[i] = new Terms();
			}
		}

		public int Id {
			get { return this.mId; }
			set { this.mId = value; }
		}

		public int Difficulty {
			get { return this.mDifficulty; }
			set { this.mDifficulty = value; }
		}

		public int Spring {
			get { return this.mSpring; }
			set { this.mSpring = value; }
		}

		public int Star2 {
			get { return this.mStar2; }
			set { this.mStar2 = value; }
		}

		public int Star3 {
			get { return this.mStar3; }
			set { this.mStar3 = value; }
		}

		public Terms GetTerms(int index) {
			return this.mTerms[index];
		}

		public void SetTerms(int index, Terms value) {
			this.mTerms[index] = value;
		}

		public int GetTermsCount() {
			return mTerms.Length;
		}

		/// <summary>
		/// 条件はリスト1項目分で３つの値を持つレコードです。
		/// </summary>
		public class Terms {
			public int Type;		// NORING / RING_AMUAL / 
			public int Target;
			public int Limit;
		}
	}	
}
