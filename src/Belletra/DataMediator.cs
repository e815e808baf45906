/*
 * Gathers player data for ability calculations and for text shown to the user.
 * MakePlayerModifiedData builds a new PlayerModifiedData. Depending on the MakeSource flags, it
 * adds the skills of the deployed or selected character, then the ability of each item in
 * RunModifierStorage.UseItemIDList, each as a modifier entry keyed by ability id. The Is*ById and
 * Convert* pairs look up an ability's parameter type in DbManager and scale its stored integer;
 * PlayerModifiedData.AbilityData and the text builders both rely on them. The name and description
 * methods pick a localization key from an id's type and fill in the converted ability value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Belletra {
	/// <summary>
	/// ゲームシーンのモディファイア内容など
	/// ゲームの仕様が煩雑になるほどDataMediatorの肥大化は止められないが
	/// ゲームの規模を大きくさせないためにも情報は集約させておいたほうがいい
	/// 仕様変更に備えた方法はモディータの内容が決まってないのを防ぐ必要がある
	/// </summary>
	public class DataMediator {
		/// <summary>
		/// プレイヤーの機体を構成する情報のソースタイプ
		/// </summary>
		[System.Flags]
		public enum MakeSource {
			/// <summary>
			/// Bits start at 1 &lt;&lt; 1, so the values are 2, 4, 8 and 16 and none is zero. Every
			/// test below masks with &amp; and compares the result to the flag, so any combination
			/// may be passed.
			/// </summary>
			UsingCharacter = 1 << 1,	// 展開されているキャラクターのアビリティ
			SelectCharacter = 1 << 2,	// 選択されているキャラクターのアビリティ
			ModifierItem = 1 << 3,	// 装備アイテムのアビリティ

			// 未実装
			PickupItem	 = 1 << 4,	// 獲得したバッジのアビリティ
		}

		/// <summary>
		/// The id types of the character assets the menus load (Constants.MakeId's type).
		/// </summary>
		public enum BundleType {
			Portrait = 33,
			CharaSelectButton = 34,
		}

		/// <summary>
		/// アビリティレベルを算出するメソッドでプレイヤのデータ構造が入っているデータ
		/// </summary>
		static private PlayerModifiedData s_playerModifiedData = null;

		/// <summary>
		/// Requests the deployed character, equipped items and the pickup flag together. Only the
		/// character and item flags are acted on in the method below, so the pickup bit does not
		/// change the result.
		/// </summary>
		static public PlayerModifiedData MakePlayerModifiedData(bool isCharaLevelMax) {
			MakeSource source =
				MakeSource.UsingCharacter
			|	MakeSource.ModifierItem
			|	MakeSource.PickupItem
			;
			return MakePlayerModifiedData(source, isCharaLevelMax);
		}

		/// <summary>
		/// アビリティレベルを算出するメソッド
		/// 参照するアビリティのレベルの算出用:
		/// ※特異的な能力の算出は無理なため必要になったらってことで実装してまへんで
		/// ※レベルが変動する場合は都度呼ばれるのを期待してます
		/// </summary>
		/// <returns>ゲーム内の仕様で攻撃力を上げるアイテムなどの強力なアイテムは上昇がレベルアップに依存するので
		///          それを反映するした数値を返す</returns> 
		static public PlayerModifiedData MakePlayerModifiedData(DataMediator.MakeSource source, bool isCharaLevelMax) {

			// １つだけ存在するデータへユーザーの情報をキャッシュして返却する
			s_playerModifiedData = new PlayerModifiedData();

#region プレイヤー機体のアビリティ
			// Either character flag leads into the character step. When both are set, the helper
			// prefers the deployed character over the selected one.
			if(	((source & DataMediator.MakeSource.UsingCharacter) == DataMediator.MakeSource.UsingCharacter) ||
				((source & DataMediator.MakeSource.SelectCharacter) == DataMediator.MakeSource.SelectCharacter) ) {
				AddCharacterDataToPlayerModifiedData(source, isCharaLevelMax, ref s_playerModifiedData);
			}
#endregion

#region モディファイアアイテムのアビリティ
			// Items are added after the character skills, so an ability shared by both has the
			// character's modifier entry first in its list.
			if((source & DataMediator.MakeSource.ModifierItem) == DataMediator.MakeSource.ModifierItem) {
				AddItemsDataToPlayerModifiedData(ref s_playerModifiedData);
			}
#endregion

			// This is the same object now held in s_playerModifiedData. A later call assigns a new
			// instance to the field instead of clearing this one, so a result already handed out
			// keeps its contents.
			return s_playerModifiedData;
		}

		/// <summary>
		/// Adds one modifier entry per skill of the chosen character, all under the modifier id
		/// built from the character index with ID_TYPE_CHARACTER. Non-accumulating skills add the
		/// ability and parameter at their level. Accumulating skills add every ability found from
		/// level 0 up to that level, each with value 0.
		/// </summary>
		private static void AddCharacterDataToPlayerModifiedData(DataMediator.MakeSource source, bool isCharaLevelMax, ref PlayerModifiedData playerModifiedData) {
			// Stays 0 only if neither character flag is set, which the caller's check rules out.
			int characterIndex = 0;
			if((source & DataMediator.MakeSource.UsingCharacter) == DataMediator.MakeSource.UsingCharacter) {
				characterIndex = GetUsingCharacterIndex();
			}
			else	
			if((source & DataMediator.MakeSource.SelectCharacter) == DataMediator.MakeSource.SelectCharacter) {
				characterIndex = GetSelectCharacterIndex();
			}

			// モディファイアを作成　キャラクター0
			int modifierId = Constants.MakeId(Constants.ID_TYPE_CHARACTER, characterIndex);

			DbCtrSkill sctrl = DbManager.Instance.GetDbCtrSkill();
			// プレイヤーデータに格納されている各アビリティ自身のレベルを取得
			ServerCharacterState cstate = ServerInterface.PlayerState.CharacterState((CharacterManager.Type)characterIndex);
			// The skill list comes from the server-side state of that character, and each entry
			// carries its own current level.
			List<ServerSkillData> skillList = cstate.SkillList;
			for (int j = 0; j < skillList.Count; ++j) {
				ServerSkillData sdata = skillList[j];
				int skillLevel = sdata.level;

				// 全ての能力のレベルMAX化が必要な場合は
				if(isCharaLevelMax) {
					// With isCharaLevelMax the stored level is ignored and the table maximum is
					// used. For example, a skill at level 2 with maximum 5 is read at level 5.
					skillLevel = sctrl.GetLevelMax(sdata.skillId);
				}
			
				// 特異的な能力
				if(!sctrl.IsAbilityAddType(sdata.skillId)) {
					// スキルの能力を参照し、そのレベルを格納する
					int abilityId    = sctrl.GetAbilityID(sdata.skillId, skillLevel);
					// Only the ability at that exact level is added, with that level's parameter
					// as its value.
					int abilityValue = sctrl.GetSkillParameter(sdata.skillId, skillLevel);
					playerModifiedData.AddModifiedData(true, modifierId, abilityId, abilityValue);

				}
				// 積算型: 指定レベルまでの能力を加算する必要がある
				else {
					// The bound is inclusive, so level 3 queries levels 0, 1, 2 and 3, four
					// lookups in all.
					for (int skillParameterLevel = 0; skillParameterLevel <= skillLevel; ++skillParameterLevel) {
						int abilityId = sctrl.GetAbilityID(sdata.skillId, skillParameterLevel);
						if(abilityId <= 0) {
							// 積算スキルともに0は有効な値として返却されているのでそれは飛ばす
							continue;
						}
						// Value 0 marks the ability as present without adding to it. If two levels
						// yield the same ability id, the second merge adds 0 and leaves the entry
						// unchanged.
						playerModifiedData.AddModifiedData(true, modifierId, abilityId, 0);
					}
				}
			}
		}

		/// <summary>
		/// Each used item id also serves as the modifier id, and its ability id and value come from
		/// the item table. Using the same item twice merges into one entry through
		/// AbilityData.AddAbilityValue; for example, a value of 500 used twice becomes 1000.
		/// </summary>
		private static void AddItemsDataToPlayerModifiedData(ref PlayerModifiedData playerModifiedData) {
			// session times. not stock count.
			List<int> itemIdList = RunModifierStorage.UseItemIDList;
			for (int j = 0; j < itemIdList.Count; ++j) {
				int modifierId	  = itemIdList[j];
				int abilityId	  = GetItemAbilityIdById(modifierId);
				int abilityValue  = GetItemAbilityValueById(modifierId);

				playerModifiedData.AddModifiedData(true, modifierId, abilityId, abilityValue);
			}
		}

		/// <summary>
		/// Builds a text listing of every ability with its total value and its modifier entries.
		/// GetAbilityDataByIndex walks the dictionary on each call, so building the listing takes
		/// time quadratic in the ability count.
		/// </summary>
		private static void DumpMakedPlayerModifiedData(PlayerModifiedData playerModifiedData) {
			string msg = "DumpMakedPlayerModifiedData():begin dumping.\n";

			int cnt = playerModifiedData.GetAbilityCount();
			msg += "Player modified ability count : " + cnt + "\n";

			for(int i = 0; i < cnt; ++i) {
				PlayerModifiedData.AbilityData d = playerModifiedData.GetAbilityDataByIndex(i);
				
				int id      = d.GetId();
				float value = d.GetValue();
				int mdCnt   = d.GetModifierCount();
				msg += "ability[" + i + "]{ id : " + id + ", total value : " + value + ", modifier count : " + mdCnt + " }\n";
				if(0 < mdCnt) {
					msg += " items {\n";
					for(int j = 0; j < mdCnt; ++j) {
						int   modifierId		= d.GetModifierIdByIndex(j);
						float modifierValue		= d.GetModifierValueByIndex(j);
						bool  modifierIsSuit	= d.GetModifierIsOwnByIndex(j);
						if(modifierId != 0/* アイテムがある場合にゼロは入らない */) {
							msg +=(	  "\tisOwn : " + modifierIsSuit + ", modifier id : " + modifierId + ", value : " + modifierValue + "\n");
						}
					}// for(int j = 0; j < mdCnt; ++j) {
					msg += "}\n";
				}
			}
		}

		// ==============================================================================
		// 各アビリティID
		// ==============================================================================
		/// <summary>
		/// アビリティの持っている数値がDB内に標準数値の埒外にある値を含んでいるかどうか
		/// </summary>
		/// <returns>そのIDが存在しているかどうか trueなら存在 falseなら埒外</returns>
		public static bool GetIsExistAbilityLevelParamByIndex(int abilityIndex) {
			// Turns the index into an id through MakeAbilityId, then asks DbManager whether that
			// ability has level parameters.
			return GetIsExistAbilityLevelParamById(MakeAbilityId(abilityIndex));
		}
		
		/// <summary>
		/// アビリティの持っている数値がDB内に標準数値の埒外にある値を含んでいるかどうか
		/// </summary>
		/// <returns>そのIDが存在しているかどうか trueなら存在 falseなら埒外</returns>
		public static bool GetIsExistAbilityLevelParamById(int abilityId) {
			return DbManager.Instance.IsExistAbilityLevelParam(abilityId);
		}

		/// <summary>
		/// 時間かどうか
		/// </summary>
		/// <param name="abilityIndex">M009~M019までのID</param>
		public static bool IsTimeByIndex(int abilityIndex) {
			// Each index overload converts with Constants.Ability.GetID and defers to its id
			// version, so the two forms always agree.
			return IsTimeById(Constants.Ability.GetID(abilityIndex));
		}

		/// <summary>
		/// 時間かどうか
		/// </summary>
		/// <param name="abilityId">M009~M019までのID</param>
		public static bool IsTimeById(int abilityId) {
			DbAbilityInfo info = DbManager.Instance.GetDbAbilityInfo(abilityId);
			// Each Is* check loads the ability's DbAbilityInfo from DbManager on every call and
			// compares its paramType to one constant.
			return info.paramType == Constants.Ability.PARAM_TIME;
		}

		/// <summary>
		/// 数値かどうか
		/// </summary>
		/// <param name="abilityIndex">M009~M019までのID</param>
		public static bool IsNumberByIndex(int abilityIndex) {
			return IsNumberById(Constants.Ability.GetID(abilityIndex));
		}

		/// <summary>
		/// 数値かどうか
		/// </summary>
		/// <param name="abilityId">M009~M019までのID</param>
		public static bool IsNumberById(int abilityId) {
			DbAbilityInfo info = DbManager.Instance.GetDbAbilityInfo(abilityId);
			// Both the value and the count parameter types count as numbers, so either is scaled
			// and shown the same way.
			return info.paramType == Constants.Ability.PARAM_VALUE | info.paramType == Constants.Ability.PARAM_COUNT;
		}

		/// <summary>
		///  距離かどうか
		/// </summary>
		/// <param name="abilityIndex">M009~M019までのID</param>
		public static bool IsDistanceByIndex(int abilityIndex) {
			return IsDistanceById(Constants.Ability.GetID(abilityIndex));
		}

		/// <summary>
		///  距離かどうか
		/// </summary>
		/// <param name="abilityId">M009~M019までのID</param>
		public static bool IsDistanceById(int abilityId) {
			DbAbilityInfo info = DbManager.Instance.GetDbAbilityInfo(abilityId);
			return info.paramType == Constants.Ability.PARAM_DISTANCE;
		}

		/// <summary>
		///  係数かどうか
		/// </summary>
		/// <param name="abilityIndex">M009~M019までのID</param>
		public static bool IsCoefficientByIndex(int abilityIndex) {
			return IsCoefficientById(Constants.Ability.GetID(abilityIndex));
		}

		/// <summary>
		///  係数かどうか
		/// </summary>
		/// <param name="abilityId">M009~M019までのID</param>
		public static bool IsCoefficientById(int abilityId) {
			DbAbilityInfo info = DbManager.Instance.GetDbAbilityInfo(abilityId);
			return info.paramType == Constants.Ability.PARAM_COEFFICIENT;
		}

		/// <summary>
		/// 時間として値を取る。
		/// </summary>
		/// <returns>等倍した値で返す</returns>
		public static float ConvertTime(int value) {
			// Stored times are in thousandths, so 2500 becomes 2.5.
			return (value / 1000.0f);
		}

		/// <summary>
		/// 数値として値を取る。
		/// </summary>
		/// <returns>等倍した値で返す</returns>
		public static int ConvertNumber(int value) {
			// Numbers are stored unscaled and pass through unchanged.
			return value;
		}

		/// <summary>
		/// 距離・数値として値を取る
		/// </summary>
		/// <returns>等倍した値で返す</returns>
		public static float ConvertDistance(int value) {
			// Distances are stored unscaled; only the type changes to float.
			return value;
		}

		/// <summary>
		/// 係数として値を取る
		/// </summary>
		/// <returns>等倍した値で返す</returns>
		public static float ConvertCoefficient(int value) {
			// Uses the same thousandths scale as time, so 1200 becomes 1.2.
			return value / 1000.0f;
		}
		
		/// <summary>
		/// アビリティの算出を分ける部分で値を取得するロジックを変更させる
		/// </summary>
		/// <param name="abilityIndex">M009~M019までのID</param>
		/// <returns>等倍した値で返す</returns>
		public static float ConvertAbilityValueToFloatByIndex(int abilityIndex, int abilityValue) {
			// Index form of the conversion below; it maps the index with MakeAbilityId first.
			return ConvertAbilityValueToFloatById(MakeAbilityId(abilityIndex), abilityValue);
		}
		
		/// <summary>
		/// アビリティの算出を分ける部分で値を取得するロジックを変更させる
		/// </summary>
		/// <param name="abilityId">M009~M019までのID</param>
		/// <returns>等倍した値で返す</returns>
		public static float ConvertAbilityValueToFloatById(int abilityId, int abilityValue) {
			// The checks run in the order time, number, distance, coefficient, and the first match
			// wins. The value stays -1 when the ability has level parameters but its paramType
			// matches none of the four.
			float value = -1.0f;

			// Abilityの一部例外として M001400 アイテムの使用回数(3) などは能力上昇レベルを含んでいない
			if(!GetIsExistAbilityLevelParamById(abilityId)) {
				// Abilities without level parameters yield 1, whatever abilityValue is.
				value = 1.0f;
			}
			else
			if(IsTimeById(abilityId)) {
				value = ConvertTime(abilityValue);
			}
			else 
			if(IsNumberById(abilityId)) {
				value = ConvertNumber(abilityValue);
			}
			else
			if(IsDistanceById(abilityId)) {
				value = ConvertDistance(abilityValue);
			}
			else
			if(IsCoefficientById(abilityId)) {
				// DeltaRede上の係数は100%で扱うのでUnityスコアリング向けに等倍しておく
				value = ConvertCoefficient(abilityValue) / 100.0f;
			}

			// Coefficients are divided by 1000 and then by 100 before reaching here, so a stored
			// 15000 returns 0.15.
			return value;
		}

		// ここもまとめたいが内部で使うメソッドなので偽装ヤンキー見たいな扱いにしておく
		private static int MakeAbilityId(int index) {
			// Maps an ability index to its id; the Index methods above go through it.
			return Constants.Ability.GetID(index);
		}

		// ==============================================================================
		// キャラクターID
		// ==============================================================================
		static public int GetUsingCharacterId() {
			// Builds the id with Constants.MakeId under ID_TYPE_CHARACTER from the enum value of
			// the deployed character.
			int index = GetUsingCharacterIndex();
			return MakeCharacterId(index);
		}

		static public int GetUsingCharacterIndex() {
			// The deployed character comes from CharacterManager. The selected one below is read
			// from MenuCharacterList instead.
			return (int)CharacterManager.CurrentCharacter;
		}

		static public int GetSelectCharacterId() {
			int index = GetSelectCharacterIndex();
			return MakeCharacterId(index);
		}

		static public int GetSelectCharacterIndex() {
			return (int)MenuCharacterList.CurrentCharacterSelection;
		}

		/// <summary>
		/// Open and close times are looked up by character id in DbManager and returned as the
		/// stored longs. The index forms convert the index to an id first.
		/// </summary>
		static public long GetCharacterOpenDateByIndex(int characterIndex) {
			return GetCharacterOpenDateById(MakeCharacterId(characterIndex));
		}

		static public long GetCharacterOpenDateById(int characterId) {
			return DbManager.Instance.GetCharacterOpenDate(characterId);
		}

		static public long GetCharacterCloseDateByIndex(int characterIndex) {
			return GetCharacterCloseDateById(MakeCharacterId(characterIndex));
		}

		static public long GetCharacterCloseDateById(int characterId) {
			return DbManager.Instance.GetCharacterCloseDate(characterId);
		}

		// ここもまとめたいが内部で使うメソッドなので偽装ヤンキー見たいな扱いにしておく
		private static int MakeCharacterId(int index) {
			// Every character id built through the public methods here comes from this call.
			// AddCharacterDataToPlayerModifiedData builds the same id inline for its modifier id.
			return Constants.MakeId(Constants.ID_TYPE_CHARACTER, index);
		}
		
		// ==============================================================================
		// 汎用アイテム
		// ==============================================================================
		static public int GetItemAbilityIdById(int itemId) {
			// Reads the item's ability id and value from DbManager on each call. The item names,
			// the item descriptions and the item modifiers all use these two.
			return DbManager.Instance.GetItemAbilityId(itemId);
		}

		static public int GetItemAbilityValueById(int itemId) {
			return DbManager.Instance.GetItemAbilityValue(itemId);
		}



		// ==============================================================================
		// 名称/説明文出力
		// ==============================================================================
		/// <summary>
		///  名称出力
		/// </summary>
		static public string GetNameById(int id) {
			// Chooses the name source from the id's type. Character types use the character names,
			// item types get their ability value filled in, the other listed types use the plain
			// ITEM_ key, and any other type gives an empty string.
			int type = Constants.GetIdType(id);
			switch(type) {
			case Constants.ID_TYPE_CHARACTER:
			case Constants.ID_TYPE_CHARACTER_THUMB:
				return GetCharacterNameById(id);
			case Constants.ID_TYPE_NONDISPOSABLE_ITEM:
			case Constants.ID_TYPE_DISPOSABLE_ITEM:
			case Constants.ID_TYPE_PICKUP_ITEM:
			case Constants.ID_TYPE_JACKPOT_ITEM:
			case Constants.ID_TYPE_ROULLETE_ITEM:
				return GetItemNameById(id);
			// These types share the ITEM_ key prefix with items but skip the ability value
			// formatting.
			case Constants.ID_TYPE_CHAO_PWUP_ITEM:
			case Constants.ID_TYPE_EGG_ITEM:
			case Constants.ID_TYPE_RED_STAR_RING:
			case Constants.ID_TYPE_RING:
			case Constants.ID_TYPE_ENERGY:
				return GetOtherNameById(id);
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Shorthand that passes 0 for both modifier arguments.
		/// </summary>
		static public string GetExpById(int id) {
			return GetExpById(id, 0, 0);
		}

		/// <summary>
		///  説明文出力
		/// </summary>
		static public string GetExpById(int id, int modifierId, int modifierLevel) {
			// Unlike GetNameById, egg items here take the item description path with its value
			// formatting. Character, thumbnail and power-up types fall to the empty string.
			int type = Constants.GetIdType(id);
			switch(type) {
			case Constants.ID_TYPE_NONDISPOSABLE_ITEM:
			case Constants.ID_TYPE_DISPOSABLE_ITEM:
			case Constants.ID_TYPE_PICKUP_ITEM:
			case Constants.ID_TYPE_JACKPOT_ITEM:
			case Constants.ID_TYPE_ROULLETE_ITEM:
			case Constants.ID_TYPE_EGG_ITEM:
				return GetItemExpById(id);
			case Constants.ID_TYPE_RED_STAR_RING:
			case Constants.ID_TYPE_RING:
			case Constants.ID_TYPE_ENERGY:
				return GetOtherExpById(id);
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// キャラクター説明文への参照を分ける
		/// </summary>
		static public string GetCharacterNameById(int characterId) {
			// The index part of the id is cast to the character enum. Ids whose index matches none
			// of the seven cases give an empty string.
			CharacterManager.Type index = (CharacterManager.Type)Constants.GetIdIndex(characterId);
			switch(index) {
			case CharacterManager.Type.Sonic:
				return LanguageStrings.First.GetString("CHARACTER_SONIC");
			case CharacterManager.Type.Tails:
				return LanguageStrings.First.GetString("CHARACTER_TAILS");
			case CharacterManager.Type.Knuckles:
				return LanguageStrings.First.GetString("CHARACTER_KNUCKLES");
			case CharacterManager.Type.Amy:
				return LanguageStrings.First.GetString("CHARACTER_AMY");
			case CharacterManager.Type.Shadow:
				return LanguageStrings.First.GetString("CHARACTER_SHADOW");
			case CharacterManager.Type.Blaze:
				return LanguageStrings.First.GetString("CHARACTER_BLAZE");
			case CharacterManager.Type.Silver:
				return LanguageStrings.First.GetString("CHARACTER_SILVER");
			default:
				return string.Empty;
			}
		}

		/// <summary>
		///  名前をアイテムテーブルから取得
		/// </summary>
		static public string GetItemNameById(int itemId) {
			int abilityId = GetItemAbilityIdById(itemId);
			int abilityValue = GetItemAbilityValueById(itemId);
			float value = abilityValue;

			// Keys pad the id to six digits, so item 1234 reads ITEM_001234.
			string name = LanguageStrings.First.GetString("ITEM_" + string.Format("{0:D6}", itemId));
			// The value is inserted only when positive. For zero or below, the localized text is
			// returned with any placeholder left unfilled.
			if( abilityValue > 0 ) {
				if(IsTimeById(abilityId)) {
					value = ConvertTime(abilityValue);
				}
				else
				if(IsNumberById(abilityId)) {
					value = ConvertNumber(abilityValue);
				}
				else
				if(IsDistanceById(abilityId)) {
					value = ConvertDistance(abilityValue);
				}
				else
				if(IsCoefficientById(abilityId)) {
					// Coefficients here are divided only by 1000, so 1200 shows as 1.2. An ability
					// type that matches no branch keeps the raw value.
					value = ConvertCoefficient(abilityValue);
				}
				
				// string.Format fills the {0} slot of the localized text with the converted value.
				name = string.Format(name, value);
			}
			return name;
		}

		/// <summary>
		///  説明文をアイテムテーブルから取得
		/// </summary>
		static public string GetItemExpById(int itemId) {
			int abilityId = GetItemAbilityIdById(itemId);
			int abilityValue = GetItemAbilityValueById(itemId);
			float value = abilityValue;
			
			// Follows the same steps as GetItemNameById but with the DIALOG_ prefix, so item 1234
			// reads DIALOG_001234.
			string exp = LanguageStrings.First.GetString("DIALOG_" + string.Format("{0:D6}", itemId));
			if( abilityValue > 0 ) {
				if(IsTimeById(abilityId)) {
					value = ConvertTime(abilityValue);
				}
				else
				if(IsNumberById(abilityId)) {
					value = ConvertNumber(abilityValue);
				}
				else
				if(IsDistanceById(abilityId)) {
					value = ConvertDistance(abilityValue);
				}
				else
				if(IsCoefficientById(abilityId)) {
					value = ConvertCoefficient(abilityValue);
				}
				
				exp = string.Format(exp, value);
			}
			return exp;
		}

		/// <summary>
		///  名前をバッジテーブルから取得
		/// </summary>
		static public string GetBadgeNameById(int badgeId) {
			// Badges use their own BADGE_ prefix with the same six-digit padding.
			return LanguageStrings.First.GetString("BADGE_" + string.Format("{0:D6}", badgeId));
		}

		/// <summary>
		///  名前その他から取得
		/// </summary>
		static public string GetOtherNameById(int otherId) {
			// Plain lookup with no value inserted, unlike the item forms.
			return LanguageStrings.First.GetString("ITEM_" + string.Format("{0:D6}", otherId));
		}

		/// <summary>
		///  説明文を取得
		/// </summary>
		static public string GetOtherExpById(int otherId) {
			return LanguageStrings.First.GetString("DIALOG_" + string.Format("{0:D6}", otherId));
		}

		/// <summary>
		///  キャラクタースキルメッセージを取得
		/// </summary>
		static public string GetCharacterSkillMessage(int skillId, int charaIndex, int level) {
			// 数値で持つよりは全部別々にキーをもつ。
			// 具体的には、SKILL_COMMENT_{0:00}_{1:00}という感じです。
			// 一個目の00がスキルID、二個目の00がレベルの番号。
			StringBuilder sbkey = new StringBuilder(32);

			// sbkey builds the localization key and sb the returned text; the capacities are only
			// starting sizes.
			StringBuilder sb = new StringBuilder(128);

			// 特異的な能力
			DbCtrSkill dbCtrSkill = DbManager.Instance.GetDbCtrSkill();
			// For non-accumulating skills the text is the skill's comment, a space, and then a
			// type-specific template filled with the parameter at this level.
			if(!dbCtrSkill.IsAbilityAddType(skillId)) {
				// レベルゼロの場合は無くてもいい値を取るのでその対策をしとく
				if(level == 0) {
					// At level 0 the key carries the level, so skill 3 reads SKILL_COMMENT_03_00.
					// Any other level uses SKILL_COMMENT_03 with no level part.
					sbkey.AppendFormat("SKILL_COMMENT_{0:00}_{1:00}", skillId, 0);
				}
				else {
					sbkey.AppendFormat("SKILL_COMMENT_{0:00}", skillId);
				}
				sb.Append(LanguageStrings.First.GetString(sbkey.ToString()));
				sb.Append(" ");
				
				int abilityId = dbCtrSkill.GetAbilityID(skillId, level);
				int value = dbCtrSkill.GetSkillParameter(skillId, level);
				// A parameter of 0 or less leaves only the comment and its trailing space.
				if(value > 0) {
					if(DataMediator.IsTimeById(abilityId)) {
						float v = DataMediator.ConvertTime(value);
						sb.AppendFormat(LanguageStrings.First.GetString("SKILL_COMMENT_TIME"), v);
					}
					else
					if(DataMediator.IsNumberById(abilityId)) {
						float v = DataMediator.ConvertNumber(value);
						sb.AppendFormat(LanguageStrings.First.GetString("SKILL_COMMENT_COUNT"), v);
					}
					else
					if(DataMediator.IsDistanceById(abilityId)) {
						float v = DataMediator.ConvertDistance(value);
						sb.AppendFormat(LanguageStrings.First.GetString("SKILL_COMMENT_DISTANCE"), v);
					}
					else
					if(DataMediator.IsCoefficientById(abilityId)) {
						// Coefficients are divided only by 1000, as in the item text.
						float v = DataMediator.ConvertCoefficient(value);
						sb.AppendFormat(LanguageStrings.First.GetString("SKILL_COMMENT_COEFFICIENT"), v);
					}
				}
			}
			// 積算型
			else {
				// Accumulating skills have one text per level and no inserted value, so skill 3 at
				// level 2 reads SKILL_COMMENT_03_02.
				sbkey.AppendFormat("SKILL_COMMENT_{0:00}_{1:00}", skillId, level);
				sb.Append(LanguageStrings.First.GetString(sbkey.ToString()));
			}

			return sb.ToString();
		}

		static public string MakeAcquiredMessage(int id, int num) {
			string msg = string.Empty;
			int type = Constants.GetIdType(id);
			// Characters and their thumbnails get a fixed unlock message that leaves out num.
			// Other ids fill the reward text with their GetNameById name and num.
			if((type == Constants.ID_TYPE_CHARACTER) || (type == Constants.ID_TYPE_CHARACTER_THUMB)) {
				msg = LanguageStrings.First.GetString("RESULT_UNLOCK_CHARA");
			}
			else {
				string name = GetNameById(id);

				msg = LanguageStrings.First.GetString("DIALOG_GET_REWARD");
				msg = string.Format(msg, name, num);
			}

			return msg;
		}
	}
}//namespace Belletra {
