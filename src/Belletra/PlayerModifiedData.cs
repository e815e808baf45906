/*
 * Holds the player's modified ability state: base game values read from DbGameInfo, bonus and
 * campaign coefficients, and a dictionary from ability id to AbilityData. DataMediator creates an
 * instance and feeds it through AddModifiedData. Each AbilityData keeps a list of modifier
 * entries, merges duplicates with AddAbilityValue, and combines them in GetValue using
 * DataMediator's type checks and conversions. Readers then walk the abilities by index or look one
 * up by id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Belletra {
	public sealed class PlayerModifiedData {
		/// <summary>
		/// These base values stay 0 if DbGameInfo is missing. Their setters are private and are
		/// only called from the constructor's loaders.
		/// </summary>
		public float MagnetDuration			{get; private set;}
		public float ShieldDuration			{get; private set;}
		public float FeverCount				{get; private set;}
		public float FeverDuration			{get; private set;}
		public float StreakScore			{get; private set;}
		public float EnemyScoreRolling		{get; private set;}
		public float EnemyScoreHoming		{get; private set;}
		public float EnemyScoreDiving		{get; private set;}
		public float MileageScore			{get; private set;}
		public float GoldEnemyComboMag		{get; private set;}
		public float BonusAddScore			{get; private set;}
		public float BonusAddRing			{get; private set;}
		public float BonusCoefScore			{get; private set;}
		public float BonusCoefRing			{get; private set;}
		public float CampaignCoefScore		{get; private set;}
		public float CampaignCoefRing		{get; private set;}

		/// <summary>
		/// Holds one AbilityData per ability id; entries are created on first use and nothing in
		/// this class removes them.
		/// </summary>
		private Dictionary<int, AbilityData> mAbilityDic;

		public PlayerModifiedData() {
			mAbilityDic	= new Dictionary<int, PlayerModifiedData.AbilityData>();

			// Both loaders run in the constructor, so each new instance reads DbManager and the
			// campaign state as they are at that moment.
			LoadBasicData();
			LoadBonusData();
		}

		public void AddModifiedData(bool isOwn, int modifierId, int abilityId, int abilityValue) {
			UpdateAbilityData(isOwn, modifierId, abilityId, abilityValue);
		}

		public bool IsExistAbilityData(int abilityId) {
			return mAbilityDic.ContainsKey(abilityId);
		}

		public int GetAbilityCount() {
			return mAbilityDic.Count;
		}

		public PlayerModifiedData.AbilityData GetAbilityDataByIndex(int index) {
			// Walks the values in dictionary enumeration order up to index, so each call is
			// linear. An out-of-range index gives null.
			if((0 <= index) && (mAbilityDic.Count > index)) {
				int i = 0;
				foreach(PlayerModifiedData.AbilityData data in mAbilityDic.Values) {
					if(i == index) {
						return data;
					}
					++i;
				}
			}

			return null;
		}

		public PlayerModifiedData.AbilityData GetAbilityDataById(int abilityId) {
			PlayerModifiedData.AbilityData data = null;
			// A missing id gives null rather than an exception.
			if(false == mAbilityDic.TryGetValue(abilityId, out data)) {
				return null;
			}

			return data;
		}

		/// <summary>
		/// Creates the AbilityData the first time an ability id appears, then lets it merge the
		/// modifier entry.
		/// </summary>
		private void UpdateAbilityData(bool isOwn, int modifierId, int abilityId, int abilityValue) {
			PlayerModifiedData.AbilityData data;

			// なければ生成して投入する
			if(!mAbilityDic.TryGetValue(abilityId, out data)) {
				data = new PlayerModifiedData.AbilityData(abilityId);
				mAbilityDic.Add(abilityId, data);
			}

			// 更新は自身に任せる
			data.AddModifier(modifierId, abilityValue, isOwn);
		}

		private void LoadBasicData() {
			DbGameInfo info = DbManager.Instance.GetDbCtrGame().GetDbGameInfo();
			if( info != null ) {
				MagnetDuration		= info.MagnetDuration;
				ShieldDuration		= info.ShieldDuration;
				FeverCount			= info.FeverCount;
				FeverDuration		= info.FeverDuration;
				StreakScore			= info.StreakScore;
				EnemyScoreRolling	= info.EnemyScoreRolling;
				EnemyScoreHoming	= info.EnemyScoreHoming;
				EnemyScoreDiving	= info.EnemyScoreDiving;
				MileageScore		= info.MileageScore;
				GoldEnemyComboMag	= info.GoldEnemyComboMag;
			}
		}

		private void LoadBonusData() {
			// Additive bonuses start at 0 and coefficients at 1, the neutral values for adding and
			// multiplying.
			BonusAddScore		= 0.0f;
			BonusAddRing		= 0.0f;
			BonusCoefScore		= 1.0f;
			BonusCoefRing		= 1.0f;

			// CampaignBonusはPlayerState.Awakeで設定される必要がある
            ServerCampaignState campaignState = ServerInterface.CampaignState;
            CampaignCoefScore = 1.0f;
            CampaignCoefRing = 1.0f;

			// The score campaign coefficient stays 1 here. Only an active banked ring bonus
			// campaign changes the ring coefficient, to that campaign's fContent.
			ServerCampaignData d = campaignState.GetCampaignInSession(Constants.Campaign.emType.BankedRingBonus);
			if( d != null ) {
				CampaignCoefRing = d.fContent;
			}
		}

		/// <summary>
		/// モディファイアのアイテムが持つデータを保持する
		/// </summary>
		public sealed class ModifiredData {
			/// <summary>
			/// id and isOwn are fixed at construction and form the entry's key in AddModifier; only
			/// value changes when entries merge.
			/// </summary>
			public int id	{get; private set;}
			public int value {get;set;}
			public bool isOwn {get; private set;}

			public ModifiredData(int id, int value, bool isOwn) {
				this.id		= id;
				this.value	= value;
				this.isOwn	= isOwn;
			}
		}

		/// <summary>
		/// 能力のデータを保持する
		/// </summary>
		public sealed class AbilityData {
			// パラメータ
			private int mAbilityId;
			private List<PlayerModifiedData.ModifiredData> mModifiredList;

			public AbilityData(int abilityId) {
				mAbilityId = abilityId;
				mModifiredList = new List<PlayerModifiedData.ModifiredData>();
			}

			/// <summary>
			/// Adds only while value is non-negative. A negative add replaces the value, and once
			/// the value is negative, later adds are ignored. For example, 5 plus 3 gives 8, 5 plus
			/// -1 gives -1, and -1 plus 4 stays -1.
			/// </summary>
			public static float AddAbilityValue(float value, float add) {
				if(value >= 0.0f) {
					if(add < 0.0f) {
						value = add;
					}
					else {
						value += add;
					}
				}
				return value;
			}

			public void AddModifier(int modifierId, int value, bool isOwn) {
				// 既に存在すれば計算して合算して終了
				foreach(PlayerModifiedData.ModifiredData m in mModifiredList) {
					// Entries match on both modifier id and isOwn, so the same id with different
					// ownership stays as two entries. The float result is cast back to int.
					if((m.id == modifierId) && (m.isOwn == isOwn)) {
						m.value = (int)AddAbilityValue(m.value, value);
						return;
					}
				}
				
				// なければ存在しないので新規で追加する
				PlayerModifiedData.ModifiredData d = new PlayerModifiedData.ModifiredData(modifierId, value, isOwn);
				mModifiredList.Add(d);
			}

			/// <summary>
			/// アビリティ能力ID
			/// </summary>
			/// <returns>アビリティ能力ID</returns>
			public int GetId() {
				return mAbilityId;
			}

			/// <summary>
			/// 種類に合わせてスコアボーナス値を変換し全てのボーナス値の合計を返してくれる
			/// </summary>
			/// <returns>等倍した値で返す</returns>
			public float GetValue() {
				// An empty list gives 0. Time, number and distance values combine through
				// AddAbilityValue, coefficients are summed plainly, and any other type keeps only
				// the last entry's value.
				float value = 0;
				foreach(PlayerModifiedData.ModifiredData m in mModifiredList) {
					float v = DataMediator.ConvertAbilityValueToFloatByIndex(mAbilityId, m.value);
					if(DataMediator.IsTimeById(mAbilityId)) {
						value = AddAbilityValue(value, v);
					}
					else
					if(DataMediator.IsNumberById(mAbilityId)) {
						value = AddAbilityValue(value, v);
					}
					else
					if(DataMediator.IsDistanceById(mAbilityId)) {
						value = AddAbilityValue(value, v);
					}
					else
					if(DataMediator.IsCoefficientById(mAbilityId)) {
						value += v;
					}
					else {
						value = v;
					}
				}
				return value;
			}

			/// <summary>
			/// モディファイア数を返す
			/// </summary>
			/// <returns>モディファイア数</returns>
			public int GetModifierCount() {
				return mModifiredList.Count;
			}

			public int GetModifierIdByIndex(int index) {
				// An out-of-range index gives 0 here; the two accessors below give 0 and false in
				// the same case.
				if ((0 <= index) && (mModifiredList.Count > index)){
					return mModifiredList[index].id;
				}
				return 0;
			}

			public float GetModifierValueByIndex(int index) {
				if ((0 <= index) && (mModifiredList.Count > index)){
					return DataMediator.ConvertAbilityValueToFloatByIndex(mAbilityId, mModifiredList[index].value);
				}
				return 0;
			}

			public bool GetModifierIsOwnByIndex(int index) {
				if ((0 <= index) && (mModifiredList.Count > index)){
					return mModifiredList[index].isOwn;
				}
				return false;
			}
		}//public sealed class AbilityData
	}//public sealed class PlayerModifiedData {
}//namespace Belletra {
