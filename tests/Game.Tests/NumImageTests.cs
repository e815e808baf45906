/*
 * Checks the number-image components by building each one with sprite children set into its
 * fields, setting a value and reading the sprite names back through Names. Names writes a dash for
 * each disabled sprite, and the sprites run from the ones place upward. Plain numbers, a
 * minutes-seconds-hundredths timer, a digit-count cross and DigitProperties each get one test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NumImageTests : SceneTest
{
	static UISprite[] Sprites(Component parent, int count)
	{
		UISprite[] sprites = new UISprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = AddChild<UISprite>(parent, "digit" + i);
		}
		return sprites;
	}

	static string Names(UISprite[] sprites)
	{
		List<string> names = new List<string>();
		foreach (UISprite s in sprites)
		{
			// A dash marks a disabled sprite, so hidden places show in the result string.
			names.Add(s.enabled ? s.spriteName : "-");
		}
		return string.Join(",", names);
	}

	[Fact]
	public void DigitsShowOneSpriteEachAfterAFrame()
	{
		NumImage number = Add<NumImage>();
		UISprite[] digits = Sprites(number, 5);
		UISprite[] commas = Sprites(number, 4);
		Set(number, "m_spriteImage", digits);
		Set(number, "m_commaImage", commas);
		Set(number, "m_spriteNameFormat", "num_{0}");
		Frames(1);

		number.enabled = true;
		number.Num = 305;
		// For 305 the sprites hold 5, 0 and 3 from the ones place upward, and the two places above
		// are disabled.
		Assert.Equal("num_5,num_0,num_3,-,-", Names(digits));
		Assert.True(commas[2].gameObject.activeSelf);
		Assert.False(commas[3].gameObject.activeSelf);

		number.ZeroVisible = true;
		// ZeroVisible fills the unused higher places with zeros.
		Assert.Equal("num_5,num_0,num_3,num_0,num_0", Names(digits));

		number.Digit = 2;
		// Digit 2 limits the display to two places, so 305 shows only 5 and 0.
		Assert.Equal("num_5,num_0,-,-,-", Names(digits));

		number.enabled = false;
		Assert.False(digits[0].enabled);
	}

	[Fact]
	public void TimerShowsMinutesSecondsAndHundredths()
	{
		NumImageTimer timer = Add<NumImageTimer>();
		UISprite[] digits = Sprites(timer, 6);
		Set(timer, "m_spriteImage", digits);
		Set(timer, "m_spriteNameFormat", "t{0}");
		Frames(1);
		timer.enabled = true;

		timer.Time = 75.5f;
		// 75.5 s is 1 min 15 s 50 hundredths, giving 1 × 10000 + 15 × 100 + 50 = 11550, written
		// ones first as 0, 5, 5, 1, 1.
		Assert.Equal(11550, timer.Num);
		Assert.Equal("t0,t5,t5,t1,t1,-", Names(digits));
	}

	[Fact]
	public void CrossMarksTheShownDigitCount()
	{
		NumImageWithCross number = Add<NumImageWithCross>();
		UISprite[] digits = Sprites(number, 3);
		UISprite[] crosses = Sprites(number, 3);
		Set(number, "m_spriteImage", digits);
		Set(number, "m_spriteCross", crosses);
		Set(number, "m_spriteNameFormat", "{0}");
		Frames(1);
		number.enabled = true;

		number.Num = 42;
		// 42 has two digits, and only the cross at index 1 is enabled.
		Assert.False(crosses[0].enabled);
		Assert.True(crosses[1].enabled);
		Assert.False(crosses[2].enabled);
	}

	[Fact]
	public void DigitPropertiesWritesEachPlaceFromTheOnes()
	{
		DigitProperties digits = Add<DigitProperties>();
		UISprite[] sprites = Sprites(digits, 3);
		Set(digits, "mDigits", sprites);

		digits.Value = 47;
		// The default names start with fig_item_, and every place is shown, so 47 fills the third
		// place with 0.
		Assert.Equal("fig_item_7,fig_item_4,fig_item_0", Names(sprites));

		digits.SetupNumberSprites("a0", "a1", "a2", "a3", "a4", "a5", "a6", "a7", "a8", "a9");
		// New sprite names take effect at once for the current value.
		Assert.Equal("a7,a4,a0", Names(sprites));
	}
}
