using Xunit;

/// <summary>
/// The landing page MenuFlow picks: login, first start, notices, home.
/// </summary>
public class MenuFlowTests : MenuTests
{
	class NoticeRequests
	{
		public int m_count;

		void Event_ServerGetNoticeInfo()
		{
			m_count++;
		}
	}

	NoticeRequests m_requests = new NoticeRequests();

	/// <summary>
	/// The boot menus with ServerInterface, whose notice request this test answers.
	/// </summary>
	void Boot()
	{
		BootMenus();
		ServerInterface server = Add<ServerInterface>();
		EventDispatch.UnregisterInterest("ServerGetNoticeInfo", server);
		EventDispatch.RegisterInterest("ServerGetNoticeInfo", m_requests);
	}

	static bool Visible(MenuStack.Type type)
	{
		return MenuStack.Instance.GetPage(type).Visible;
	}

	[Fact]
	public void LandingGoesFromTheFirstStartToTheNoticesThenHome()
	{
		Boot();
		Assert.Equal(MenuFlow.Mode.Login, MenuFlow.MoveToNextMenu());
		SocialPlatform.Login();

		MenuStack.MoveToLandingPage();
		Assert.True(Visible(MenuStack.Type.FirstStart));
		Assert.False(MenuFirstStart.IsComplete());
		Frames(SETTLE);
		Assert.True(MenuFirstStart.IsComplete());
		Assert.Equal(1, m_requests.m_count);

		EventDispatch.GenerateEvent("ServerGetNoticeInfo_Succeeded");
		Assert.True(Visible(MenuStack.Type.NoticeInfo));
		Assert.False(Visible(MenuStack.Type.FirstStart));
		MenuStack.MoveToLandingPage();
		Assert.True(Visible(MenuStack.Type.Home));
		Assert.False(Visible(MenuStack.Type.NoticeInfo));
	}

	[Fact]
	public void EachCheckMovesOnOrEndsTheSearch()
	{
		Boot();
		SocialPlatform.Login();
		MenuStack.MoveToLandingPage();

		// The first start has begun but not completed: the search ends at home for now.
		Assert.Equal(MenuFlow.Mode.NoticeInfo, MenuFlow.MoveToNextMenu());
		Assert.Equal(MenuFlow.Mode.Home, MenuFlow.MoveToNextMenu());
		Frames(SETTLE);
		Assert.Equal(MenuFlow.Mode.Home, MenuFlow.MoveToNextMenu());

		// After a reset of the flow, a first start already begun is passed over.
		MenuFlow.ResetFlow();
		Assert.Equal(MenuFlow.Mode.NoticeInfo, MenuFlow.MoveToNextMenu());
		Assert.Equal(MenuFlow.Mode.Home, MenuFlow.MoveToNextMenu());
	}
}
