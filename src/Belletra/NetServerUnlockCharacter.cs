/*
 * Asks Player/unlockCharacter to unlock a character, sending the character id and payment item
 * type given at construction, then keeps the player state parsed from the reply's playerState
 * member in resultPlayerState.
 */
using LitJson;

namespace Belletra
{
	/// <summary>
	/// Unlocks a character (its CharacterManager.Type), paid with rings (item type 0) or red star
	/// rings (1).
	/// </summary>
	public class NetServerUnlockCharacter : NetBase
	{
		private int m_characterId;
		private int m_itemType;

		public NetServerUnlockCharacter(int characterId, int itemType)
		{
			m_characterId = characterId;
			m_itemType = itemType;
		}

		public ServerPlayerState resultPlayerState { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerUnlockCharacter", m_characterId, m_itemType);
		}

		protected override void DoRequest()
		{
			SetAction("Player/unlockCharacter");
			WriteActionParamValue("characterId", m_characterId);
			WriteActionParamValue("itemType", m_itemType);
		}

		protected override void DoDidSuccess(JsonData jdata)
		{
			// resultPlayerState stays null until a reply is parsed here, its only setter.
			resultPlayerState = ReadPlayerState(jdata["playerState"]);
		}
	}
}
