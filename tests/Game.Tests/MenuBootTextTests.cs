/*
 * Checks the boot caption: its dots grow one step every 8 frames and wrap, pausing hides it, and
 * NextText steps through four captions.
 */
using UnityEngine;
using Xunit;

public class MenuBootTextTests : MenuTests
{
	[Fact]
	public void CaptionsCycleTheirDotsAndStopAfterTheFourth()
	{
		new GameObject("Global State").AddComponent<LanguageStrings>();
		UILabel label = AddBootCaption();
		Frames(1);
		string loading = Text("LOADING_1");

		Assert.True(MenuBootLoadText.NextText());
		Assert.True(label.gameObject.activeSelf);
		Assert.Equal(string.Format(loading, ""), label.text);
		// After 8 frames there is one dot, after 24 there are three, and after 32 the dots wrap
		// back to none.
		Frames(8);
		Assert.Equal(string.Format(loading, "."), label.text);
		Frames(16);
		Assert.Equal(string.Format(loading, "..."), label.text);
		Frames(8);
		Assert.Equal(string.Format(loading, ""), label.text);

		MenuBootLoadText.Pause(true);
		Frames(8);
		Assert.False(label.gameObject.activeSelf);
		MenuBootLoadText.Pause(false);

		// Three more calls reach the fourth caption; a fifth call returns false.
		Assert.True(MenuBootLoadText.NextText() && MenuBootLoadText.NextText() && MenuBootLoadText.NextText());
		Assert.Equal(string.Format(Text("LOADING_4"), ""), label.text);
		Assert.False(MenuBootLoadText.NextText());
	}
}
