// Game-server stand-in: the player's state, profile, items, characters, tutorials and purchases.
using System;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// The player's own requests.
	/// </summary>
	public static class PlayerActions
	{
		public static object GetPlayerState(World world, User user, JsonData param)
		{
			return new { playerState = world.PlayerState(user) };
		}

		public static object SetNickname(World world, User user, JsonData param)
		{
			string nickname = World.Text(param, "nickname");
			if (nickname.Length == 0)
			{
				throw new Refused(Status.OtherError, "empty nickname");
			}
			user.NickName = nickname;
			return new { };
		}

		public static object SetBirthday(World world, User user, JsonData param)
		{
			int year = (int)param["year"];
			int month = (int)param["month"];
			if (year < 1900 || year > DateTime.UtcNow.Year || month < 1 || month > 12)
			{
				throw new Refused(Status.OtherError, "no such birth month " + year + "/" + month);
			}
			user.BirthYear = year;
			user.BirthMonth = month;
			return new { };
		}

		public static object SetTitle(World world, User user, JsonData param)
		{
			int titleId = (int)param["titleId"];
			if (!user.Titles.Contains(titleId))
			{
				throw new Refused(Status.OtherError, "title " + titleId + " not owned");
			}
			user.TitleId = titleId;
			return new { };
		}

		public static object GetTitleList(World world, User user, JsonData param)
		{
			return new { titles = world.TitleIds.Select(id => new { titleId = id, status = user.Titles.Contains(id) ? 1 : 0 }).ToList() };
		}

		public static object GetGameItemList(World world, User user, JsonData param)
		{
			return new { items = user.Items.Select(i => new { itemId = i.Key, num = i.Value }).ToList() };
		}

		/// <summary>
		/// Unlocks a character (by index) for its price in rings (item type 0) or red star rings
		/// (1); an unlocked one costs nothing.
		/// </summary>
		public static object UnlockCharacter(World world, User user, JsonData param)
		{
			int index = (int)param["characterId"];
			int itemType = (int)param["itemType"];
			if (index < 0 || index >= world.CharacterCount || itemType < 0 || itemType > 1)
			{
				throw new Refused(Status.OtherError, "no character " + index + " or price " + itemType);
			}
			if (!user.Unlocked[index])
			{
				int itemId = (itemType == 0) ? World.Rings : World.RedStarRings;
				int price = (itemType == 0) ? world.CharacterRingPrice : world.CharacterRedStarRingPrice;
				if (user.Count(itemId) < price)
				{
					throw new Refused(Status.OtherError, "not enough of item " + itemId);
				}
				user.Add(itemId, -price);
				user.Unlocked[index] = true;
			}
			return new { playerState = world.PlayerState(user) };
		}

		public static object SetTutorialComplete(World world, User user, JsonData param)
		{
			int tutorialId = (int)param["tutorialId"];
			if (!world.TutorialIds.Contains(tutorialId))
			{
				throw new Refused(Status.OtherError, "no tutorial " + tutorialId);
			}
			user.CompletedTutorials.Add(tutorialId);
			return new { };
		}

		/// <summary>
		/// A receipt of the store: the red star rings of its product are added and counted as
		/// bought.
		/// </summary>
		public static object Purchase(World world, User user, JsonData param)
		{
			int num;
			if (!world.ProductRedStarRings.TryGetValue(World.Text(param, "productId"), out num))
			{
				throw new Refused(Status.OtherError, "receipt without a product of the store");
			}
			user.Add(World.RedStarRings, num);
			user.NumBuyRedRings += num;
			return new { };
		}
	}
}
