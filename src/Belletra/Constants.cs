/*
 * Holds the game's shared numeric codes and the arithmetic that packs them into ids. An id is type
 * * 10000 + index, so MakeId, GetIdType and GetIdIndex convert between the packed form and its two
 * parts. The nested helpers build on MakeId: ability ids, mileage road and map ids, and
 * quantity-based currency ids. The other nested classes group fixed codes for rankings, campaigns,
 * tutorials, Unity layers, weekdays, events and multiplayer rules, with small lookups that turn
 * those codes into offsets, flags or distances.
 */
using System;

namespace Belletra
{
	public class Constants
	{
		/// <summary>
		/// Type codes fill the digits above the lowest four of a packed id (see MakeId); they are
		/// grouped by tens but not contiguous, and the list is not in numeric order, since notice
		/// and mileage codes 50 to 52 follow 92.
		/// </summary>
		public const int ID_TYPE_NONE = 0;
		public const int ID_TYPE_NONDISPOSABLE_ITEM = 10;
		public const int ID_TYPE_DISPOSABLE_ITEM = 11;
		public const int ID_TYPE_PICKUP_ITEM = 12;
		public const int ID_TYPE_CHAO_PWUP_ITEM = 13;
		public const int ID_TYPE_CHARA_BADGE_ITEM = 14;
		public const int ID_TYPE_JACKPOT_ITEM = 20;
		public const int ID_TYPE_ROULLETE_ITEM = 21;
		public const int ID_TYPE_EGG_ITEM = 22;
		public const int ID_TYPE_CHARACTER = 30;
		public const int ID_TYPE_CHARACTER_THUMB = 31;
		public const int ID_TYPE_CHARACTER_MILEAGE = 32;
		public const int ID_TYPE_CHAO = 40;
		public const int ID_TYPE_CHAO_THUMB = 41;
		public const int ID_TYPE_CHAO3D = 42;
		public const int ID_TYPE_ABILITY = 80;
		public const int ID_TYPE_RED_STAR_RING = 90;
		public const int ID_TYPE_RING = 91;
		public const int ID_TYPE_ENERGY = 92;
		public const int ID_TYPE_NOTICE = 50;
		public const int ID_TYPE_MILEAGE_ROAD_CHIP = 51;
		public const int ID_TYPE_MILEAGE_MAP = 52;
		/// <summary>
		/// Equals MakeId(ID_TYPE_ABILITY, 10), which is also what
		/// Ability.GetID(INDEX_INCREASE_GET_RING) produces: 80 * 10000 + 10.
		/// </summary>
		public const int ID_RING_BONUS = 800010;
		/// <summary>
		/// Base names of the data files; they are public static fields rather than const, so their
		/// values can be reassigned at run time.
		/// </summary>
		public static string FILE_DATABASE = "database";
		public static string FILE_MESSAGE = "message";
		public static string FILE_UPDATE_LIST = "update_list";
		public static string FILE_INSTALL_BASIC = "install_basic";
		public static string FILE_INSTALL_UPDATE = "install_update";
		public static string FILE_APP_PARAM = "appparam";
		public static string FILE_NGWORD = "ngword";
		/// <summary>
		/// Index part of a packed id, for example 900002 gives 2; an id of 0 or below yields -1, so
		/// a missing id is told apart from index 0.
		/// </summary>
		public static int GetIdIndex(int id)
		{
			if (id <= 0)
			{
				return -1;
			}
			return id % 10000;
		}
		/// <summary>
		/// Type part of a packed id, for example 900002 gives 90; an id of 0 or below yields 0, the
		/// same value as ID_TYPE_NONE.
		/// </summary>
		public static int GetIdType(int id)
		{
			if (id <= 0)
			{
				return 0;
			}
			return id / 10000;
		}
		/// <summary>
		/// The index is reduced modulo 10000 so it cannot carry into the type digits: MakeId(90, 2)
		/// gives 900002, and MakeId(91, 10001) gives 910001.
		/// </summary>
		public static int MakeId(int type, int index)
		{
			return type * 10000 + index % 10000;
		}
		/// <summary>
		/// Picks a tier index from a quantity for the three currency types, and returns 0 for any
		/// other type. Red star rings: 200 or more is tier 2, 30 to 199 is tier 1, below 30 is tier
		/// 0. Rings: 20000 or more is tier 2, 4500 to 19999 is tier 1, below that is tier 0. Energy
		/// is always tier 0. For example, 5000 rings give MakeId(91, 1) = 910001.
		/// </summary>
		public static int MakeIdByQuantity(int type, int quantity)
		{
			int result = 0;
			if (type == Constants.ID_TYPE_RED_STAR_RING)
			{
				if (200 <= quantity)
				{
					result = Constants.MakeId(Constants.ID_TYPE_RED_STAR_RING, 2);
				}
				else if (30 <= quantity)
				{

					result = Constants.MakeId(Constants.ID_TYPE_RED_STAR_RING, 1);
				}
				else
				{
					result = Constants.MakeId(Constants.ID_TYPE_RED_STAR_RING, 0);
				}
			}
			else if (type == Constants.ID_TYPE_RING)
			{
				if (20000 <= quantity)
				{
					result = Constants.MakeId(Constants.ID_TYPE_RING, 2);
				}
				else if (4500 <= quantity)
				{
					result = Constants.MakeId(Constants.ID_TYPE_RING, 1);
				}
				else
				{
					result = Constants.MakeId(Constants.ID_TYPE_RING, 0);
				}
			}
			else if (type == Constants.ID_TYPE_ENERGY)
			{
				result = Constants.MakeId(Constants.ID_TYPE_ENERGY, 0);
			}
			return result;
		}

		/// <summary>
		/// The id types of the items a result gives (Constants.MakeId(type, index)).
		/// </summary>
		public enum ItemType
		{
			MissionItem = ID_TYPE_PICKUP_ITEM,
			PlayableCharacter = ID_TYPE_CHARACTER,
		}

		/// <summary>
		/// Ranks are 1-based with GOLD first; COUNT is the number of ranked places.
		/// </summary>
		public class Ranking
		{
			public const int GOLD = 1;
			public const int SILVER = 2;
			public const int BRONZE = 3;
			public const int COUNT = 3;
		}

		public class Ability
		{
			/// <summary>
			/// Marks no ability; it lies outside the valid range 0 to INDEX_COUNT - 1.
			/// </summary>
			public const int INDEX_NONE = -1;

			public const int INDEX_MAGNET_DURING_FEVER = 0;
			public const int INDEX_CRUSH_DURING_FEVER = 1;
			public const int INDEX_FALL_REVIVAL = 2;
			public const int INDEX_CERTAINLY_APPEAR_BANK = 3;
			public const int INDEX_INCREASE_SAVE_BANK = 4;
			public const int INDEX_INVALIDATION_NEEDLE = 5;
			public const int INDEX_INVALIDATION_BOMB = 6;
			public const int INDEX_SLIP_OBSTACLE = 7;
			public const int INDEX_STRENGTHEN_CHAO_EFFECT = 8;
			public const int INDEX_SHIELD = 9;
			public const int INDEX_INCREASE_GET_RING = 10;
			public const int INDEX_ROCKET_START = 11;
			public const int INDEX_INCREASE_FEVER_TIME = 12;
			public const int INDEX_INCREASE_MAGNET_TIME = 13;
			public const int INDEX_INCREASE_RING_BONUS = 14;
			public const int INDEX_INCREASE_ENEMY_BONUS = 15;
			public const int INDEX_INCREASE_SPRING_BONUS = 16;
			public const int INDEX_INCREASE_SHIELD_TIME = 17;
			public const int INDEX_INCREASE_FEVER_GAUGE = 18;
			public const int INDEX_INCREASE_GOLDEN_ENEMY = 19;
			public const int INDEX_LAST_SPURT = 20;
			public const int INDEX_INCREASE_FEVER_BONUS = 21;
			public const int INDEX_INCREASE_SCORE_BONUS = 22;
			public const int INDEX_INCREASE_ORB_BONUS = 23;
			public const int INDEX_FIELD_ITEM_MAGNET = 24;
			public const int INDEX_ITEM_EFFECT = 25;
			public const int INDEX_FEVER_RING_TO_ORB = 26;
			public const int INDEX_MAGNET_ORB = 27;
			public const int INDEX_ROCKET_START_MAGNET = 28;
			public const int INDEX_LAST_SPURT_MAGNET = 29;
			public const int INDEX_FORWARD_ENEMY = 30;
			public const int INDEX_FORWARD_SPIKES = 31;
			public const int INDEX_FORWARD_MINE = 32;
			public const int INDEX_SPEEDUP_SLOW = 33;
			public const int INDEX_ROCKET_START_EVEN = 34;
			public const int INDEX_ROCKET_START_UNEVEN = 35;
			public const int INDEX_JUMP_FLOAT = 36;
			public const int INDEX_JUMP_FLOAT_MAGNET = 37;
			public const int INDEX_JACKPOT_BONUS = 38;
			public const int INDEX_RING_COLLECTION = 39;
			public const int INDEX_FEVER_COUNT = 40;
			public const int INDEX_SPEEDUP_SCORE_BONUS = 41;
			public const int INDEX_ORB_LV1_MAGNET = 42;
			public const int INDEX_ORB_LV2_MAGNET = 43;
			public const int INDEX_ORB_LV3_MAGNET = 44;
			public const int INDEX_EXTEND_TIME = 45;
			public const int INDEX_EXTEND_DISTANCE = 46;
			public const int INDEX_AUTO_JUMP = 47;
			public const int INDEX_ENEMY_REDUCE = 48;
			public const int INDEX_SPEED_UP = 49;

			/// <summary>
			/// Number of ability indices; the constants above use every value from 0 to 49 exactly
			/// once.
			/// </summary>
			public const int INDEX_COUNT = 50;

			/// <summary>
			/// Selects which parameter of an ability is meant; this numbering is separate from the
			/// INDEX_ values.
			/// </summary>
			public const int PARAM_ON_OFF = 0;
			public const int PARAM_VALUE = 1;
			public const int PARAM_COUNT = 2;
			public const int PARAM_COEFFICIENT = 3;
			public const int PARAM_DISTANCE = 4;
			public const int PARAM_TIME = 5;

			public const int LEVEL_MAX = 5;

			/// <summary>
			/// Packs an ability index under ID_TYPE_ABILITY, for example index 9 gives 800009.
			/// </summary>
			public static int GetID(int index)
			{
				int result = Constants.MakeId(Constants.ID_TYPE_ABILITY, index);
				return result;
			}
		};

		public class Mileage
		{
			/// <summary>
			/// Location codes fill the hundreds place of a road number built by MakeRoadId;
			/// LocationCount is the number of locations.
			/// </summary>
			public const int LocationPrairie = 0;
			public const int LocationJungle = 1;
			public const int LocationRemains = 2;
			public const int LocationCount = 3;

			public const int RoadPatternWidth = 3;
			public const int RoadPatternHeight = 3;
			public const int MapWidth = 3;
			public const int MapHeight = 3;

			/// <summary>
			/// Combines the two into a road number, location * 100 + land, then packs it under
			/// ID_TYPE_MILEAGE_ROAD_CHIP. Location 1 with land 2 gives road 102 and id 510102. A
			/// negative argument returns 0. Land must stay below 100, or it carries into the
			/// location digits.
			/// </summary>
			public static int MakeRoadId(int location, int land)
			{
				if ((0 <= location) && (0 <= land))
				{
					int road_id = location * 100 + land;
					return Constants.MakeId(Constants.ID_TYPE_MILEAGE_ROAD_CHIP, road_id);
				}
				else
				{
					return 0;
				}
			}
			/// <summary>
			/// Uses the location itself as the map index, for example location 2 gives 520002; a
			/// negative location returns 0.
			/// </summary>
			public static int MakeMapId(int location)
			{
				if (0 <= location)
				{
					return Constants.MakeId(Constants.ID_TYPE_MILEAGE_MAP, location);
				}
				else
				{
					return 0;
				}
			}
			/// <summary>
			/// Reads the two digits above the lowest two: for 510102, 510102 / 100 = 5101 and 5101
			/// % 100 = 1. This works on the packed id and on the bare road number 102 alike,
			/// because the type sits above these digits. Ids of 0 or below return 0, the same value
			/// as LocationPrairie.
			/// </summary>
			public static int GetIdLocationType(int id)
			{
				if (id <= 0)
				{
					return 0;
				}
				int location = id / 100;
				location = location % 100;
				return location;
			}
			/// <summary>
			/// Lowest two digits, for example 510102 gives 2; ids of 0 or below return 0.
			/// </summary>
			public static int GetIdLandType(int id)
			{
				if (id <= 0)
				{
					return 0;
				}
				int land = id % 100;
				return land;
			}
		}

		public class Campaign
		{
			/// <summary>
			/// Matches emType.Num, which follows the last member, valued 18.
			/// </summary>
			public const int Count = 19;

			public enum emType {
				BankedRingBonus 	= 0,
				DailyMissionBonus 	= 1,

				ChaoRouletteCost 	= 2,
				GameItemCost 		= 3,
				CharacterUpgradeCost= 4,
				PurchaseAddRings 	= 5,

				JackPotValueBonus 	= 6,
				MileagePassingRingBonus=7,

				Continue 			= 8,
				SpecialEgg 			= 9,

				Comeback 			= 10,
				StoreRedStarSale 	= 11,
				StoreRingSale 		= 12,
				StoreEnergySale 	= 13,

				EnergyBoostScore		= 14,
				EnergyBoostRing			= 15,

				RSRChaoRouletteCost		= 16,

				ChaoPowerUp				= 17,
				CharacterBadgeLevel		= 18,

				Num					,
			}
		}

		public class Tutorial
		{

			/// <summary>
			/// Ids start at 1: _1 to _7 are 1 to 7, MissionItem is 8, MissionResult is 9 and NUM is
			/// 10.
			/// </summary>
			public enum emId
			{
				_1=1,
				_2,
				_3,
				_4,
				_5,
				_6,
				_7,
				MissionItem,
				MissionResult,

				NUM,

			}

			/// <summary>
			/// -1 marks the count as not yet computed.
			/// </summary>
			private static int m_maxCount = -1;
			/// <summary>
			/// Counts every name of emId, NUM included, so it returns 10; the count is computed on
			/// first access and then cached.
			/// </summary>
			public static int MaxCount
			{
				get
				{
					if ( m_maxCount == -1) {
						m_maxCount=System.Enum.GetNames(typeof(emId)).Length;
					}
					return m_maxCount;
				}
			}

			/// <summary>
			/// Casts without a range check, so any number outside 1 to 7 falls through the switch
			/// and returns false.
			/// </summary>
			public static bool IsInduce(int id)
			{
				return IsInduce((emId)id);
			}
			/// <summary>
			/// True only for the seven numbered tutorials; MissionItem, MissionResult and NUM
			/// return false.
			/// </summary>
			public static bool IsInduce(emId id)
			{
				bool isInduce = false;
				switch (id)
				{
					case emId._1:
					case emId._2:
					case emId._3:
					case emId._4:
					case emId._5:
					case emId._6:
					case emId._7:
						isInduce = true;
						break;
				}
				return isInduce;
			}
		}

		/// <summary>
		/// Unity layer indices must lie in 0 to 31; these use 8 to 31.
		/// </summary>
		public class Layer
		{
			public const int	TRACKPIECES	= 8;

			public const int	NGUI_BOOT							= 9;
			public const int	NGUI_GAME							= 10;
			public const int	NGUI_MENU							= 11;
			public const int	NGUI_GLOBAL							= 12;
			public const int	NGUI_3D_MENU						= 13;
			public const int	ENEMIES								= 14;
			public const int	OBSTACLES							= 15;
			public const int	SONIC								= 16;
			public const int	NGUI_ERROR_2D						= 17;
			public const int	RING_COLLISION						= 18;
			public const int	TRACK_COLLISION						= 19;
			public const int	OBSTACLES_COLLISION					= 20;
			public const int	FRAGMENT_COLLISION					= 21;
			public const int	POWERUP_COLLISION					= 22;
			public const int	NGUI_DIALOG							= 23;
			public const int	GAP_COLLISION						= 24;
			public const int	GAP_TRIGGER							= 25;
			public const int	NGUI_3D_DIALOG						= 26;
			public const int	NGUI_SCREEN_FADES					= 27;
			public const int	NGUI_STATIC_BACKGROUND				= 28;
			public const int	NGUI_MENU_2D						= 29;
			public const int	NGUI_LOGIN_2D						= 30;
			public const int	NGUI_QUIT_2D						= 31;

		}

		/// <summary>
		/// Weekdays run from 1 (Monday) to 7 (Sunday); ALL is a marker, not a day.
		/// </summary>
		public class Day
		{
			public const int	MONDAY		= 1;
			public const int	TUESDAY		= 2;
			public const int	WEDNESDAY	= 3;
			public const int	THURSDAY	= 4;
			public const int	FRYDAY		= 5;
			public const int	SATURDAY	= 6;
			public const int	SUNDAY		= 7;

			public const int	COUNT	= 7;
			public const int	ALL		= -1;

			/// <summary>
			/// Turns a 1-based day into a 0-based offset: MONDAY gives 0 and SUNDAY gives 6. ALL is
			/// not special-cased and gives -2.
			/// </summary>
			public static int GetOffset(int weekType)
			{
				int offset = weekType - 1;
				return offset;
			}
		}

		public class Mission
		{
			public const int STAR_COUNT = 3;
		}

		/// <summary>
		/// Best and total variants alternate: each odd code is a best, and the even code after it
		/// is the matching total.
		/// </summary>
		public class Event
		{
			public const int TYPE_SCORE_BEST = 1;
			public const int TYPE_SCORE_TOTAL = 2;
			public const int TYPE_DISTANCE_BEST = 3;
			public const int TYPE_DISTANCE_TOTAL = 4;
			public const int TYPE_ENEMY_BEST = 5;
			public const int TYPE_ENEMY_TOTAL = 6;
			public const int TYPE_TIME_BEST = 7;
			public const int TYPE_TIME_TOTAL = 8;
			public const int TYPE_RING_BEST = 9;
			public const int TYPE_RING_TOTAL = 10;
			public const int TYPE_ORB_BEST = 11;
			public const int TYPE_ORB_TOTAL = 12;

			/// <summary>
			/// True for the six odd codes 1 to 11; the non-short-circuit | evaluates every
			/// comparison but gives the same result as ||.
			/// </summary>
			public static bool IsBest(int type)
			{
				bool result = (type == TYPE_SCORE_BEST)
							| (type == TYPE_DISTANCE_BEST)
							| (type == TYPE_ENEMY_BEST)
							| (type == TYPE_TIME_BEST)
							| (type == TYPE_RING_BEST)
							| (type == TYPE_ORB_BEST);

				return result;
			}

			/// <summary>
			/// Defined as the negation of IsBest, so any code that is not a best code counts as
			/// total, including values outside 1 to 12.
			/// </summary>
			public static bool IsTotal(int type)
			{
				bool result = !IsBest(type);
				return result;
			}
		}

		public class Multiplay
		{
			/// <summary>
			/// Rule ids 19 to 23 are contiguous; TYPE_SPEED_LEVEL stands apart at 28, and each
			/// helper below handles it separately.
			/// </summary>
			public const int TYPE_SCORE_ATTACK_LIMITED = 19;
			public const int TYPE_ENEMY_ATTACK_LIMITED = 20;
			public const int TYPE_LONG_RUN = 21;
			public const int TYPE_SCORE_ATTACK = 22;
			public const int TYPE_TIME_ATTACK = 23;
			public const int TYPE_SPEED_LEVEL = 28;

			public const float LIMITED_DISTANCE = 3000f;

			public const int TARGET_SPEED_LEVEL = 10;

			public const int HIROBA_TYPE_NORMAL = 0;
			public const int HIROBA_TYPE_DAILY = 1;

			/// <summary>
			/// Maps a rule to a 1-based text slot: 19 gives 1 and so on up to 23, which gives 5,
			/// while 28 gives 6 so it follows the range. Other values are not checked and map
			/// linearly, for example 25 gives 7.
			/// </summary>
			public static int GetTextOffset(int type)
			{
				if ( type == TYPE_SPEED_LEVEL) {
					return 6;
				}
				int index = (type - TYPE_SCORE_ATTACK_LIMITED) + 1;
				return index;
			}

			/// <summary>
			/// Returns LIMITED_DISTANCE (3000) for rules 19, 20 and 23, and 0 for every other rule,
			/// including 28.
			/// </summary>
			public static float GetLimitedDistance(int type)
			{
				bool limited = (type == TYPE_SCORE_ATTACK_LIMITED)
							|| (type == TYPE_ENEMY_ATTACK_LIMITED)
							|| (type == TYPE_TIME_ATTACK);

				if (limited)
				{
					return LIMITED_DISTANCE;
				}
				return 0;
			}

			/// <summary>
			/// Keeps 28 as it is and forces any other value into 19 to 23: 25 becomes 23 and 5
			/// becomes 19.
			/// </summary>
			public static int ClampRuleId(int rule)
			{
				if (rule == TYPE_SPEED_LEVEL)
				{
					return rule;
				}
				rule = UnityEngine.Mathf.Clamp(rule, TYPE_SCORE_ATTACK_LIMITED, TYPE_TIME_ATTACK);
				return rule;
			}
		}

	};	//~class Constants
}
