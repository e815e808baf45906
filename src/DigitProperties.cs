/*
 * Shows an integer as a row of digit sprites, one UISprite per decimal place, taking each sprite's
 * name from a ten-entry table of digit images. Setting Value or replacing the table redraws every
 * slot at once.
 */
using UnityEngine;

/// <summary>
/// 数字画像の割り当て処理
/// </summary>
public class DigitProperties : MonoBehaviour
{
	/// <summary>
	/// NUMERALリスト
	/// </summary>
	[SerializeField]
	private UISprite[] mDigits;

	private int mValue;
	/// <summary>
	/// The table is indexed by digit value, so the image for digit d sits at index d.
	/// </summary>
	private string[] mSpriteNames = new string[]{
		"fig_item_0", "fig_item_1", "fig_item_2", "fig_item_3", "fig_item_4", "fig_item_5", "fig_item_6", "fig_item_7", "fig_item_8", "fig_item_9"
	};

	public int Value
	{
		get { return mValue; }
		set { mValue = value; DisplayUpdate(); }
	}

	public void SetupNumberSprites(params string[] spriteNames)
	{
		// The array is cloned, so later edits to the caller's array do not change the images. Any
		// replacement needs at least ten names.
		mSpriteNames = (string[])spriteNames.Clone();
		DisplayUpdate();
	}

	private void DisplayUpdate()
	{
		int tmpValue = mValue;
		// Slot 0 gets the ones digit and slot 1 the tens. On three slots, 305 shows 5,0,3, 7 shows
		// 007, and 1234 shows 234.
		for (int i = 0; i < mDigits.Length; i++)
		{
			UISprite digit = mDigits[i];
			// A null slot is skipped but still uses up its decimal place.
			if (digit != null)
			{
				// A negative value gives negative remainders that match no case, so those sprites
				// keep their previous names.
				switch (tmpValue % 10)
				{
					case 0:
						digit.spriteName = mSpriteNames[0];
						break;

					case 1:
						digit.spriteName = mSpriteNames[1];
						break;

					case 2:
						digit.spriteName = mSpriteNames[2];
						break;

					case 3:
						digit.spriteName = mSpriteNames[3];
						break;

					case 4:
						digit.spriteName = mSpriteNames[4];
						break;

					case 5:
						digit.spriteName = mSpriteNames[5];
						break;

					case 6:
						digit.spriteName = mSpriteNames[6];
						break;

					case 7:
						digit.spriteName = mSpriteNames[7];
						break;

					case 8:
						digit.spriteName = mSpriteNames[8];
						break;

					case 9:
						digit.spriteName = mSpriteNames[9];
						break;
				}
			}
			tmpValue = tmpValue / 10;
		}
	}
}
