using UnityEngine;

/// <summary>
/// The menu's pages: children of this object named after their Type, each a GuiTrigger with the
/// page's component on its panel. A page the scene lacks is made on first use. Moving to a page
/// hides the one moved to before.
/// </summary>
public class MenuStack : MonoBehaviour
{
	public enum Type
	{
		NoticeClose,
		FirstStart,
		NoticeInfo,
		Home,
	}

	static MenuStack s_instance = null;

	GuiTrigger m_current;

	public static MenuStack Instance
	{
		get { return s_instance; }
	}

	void Awake()
	{
		s_instance = this;
	}

	public GuiTrigger GetPage(Type type)
	{
		GuiTrigger page = FindPage(type.ToString());
		if (page == null)
		{
			page = NGUITools.AddChild<GuiTrigger>(gameObject);
			page.name = type.ToString();
			if (type == Type.NoticeClose)
			{
				page.Panel.AddComponent<MenuNoticeCloseWindow>();
			}
			else if (type == Type.FirstStart)
			{
				page.Panel.AddComponent<MenuFirstStart>();
			}
		}
		return page;
	}

	/// <summary>
	/// Shows the page of that name in place of the current one.
	/// </summary>
	public void MoveToPage(string pageName)
	{
		MoveTo(FindPage(pageName));
	}

	/// <summary>
	/// Goes where MenuFlow leads: a logged-out player logs in again from the start, then lands;
	/// otherwise the first-start, notice or home page.
	/// </summary>
	public static void MoveToLandingPage()
	{
		switch (MenuFlow.MoveToNextMenu())
		{
		case MenuFlow.Mode.Login:
			MenuServerLogin.Show(MenuServerLogin.Mode.RESET);
			break;
		case MenuFlow.Mode.FirstStart:
			s_instance.MoveTo(s_instance.GetPage(Type.FirstStart));
			break;
		case MenuFlow.Mode.NoticeInfo:
			s_instance.MoveTo(s_instance.GetPage(Type.NoticeInfo));
			break;
		default:
			s_instance.MoveTo(s_instance.GetPage(Type.Home));
			break;
		}
	}

	GuiTrigger FindPage(string pageName)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.name == pageName)
			{
				return child.GetComponent<GuiTrigger>();
			}
		}
		return null;
	}

	void MoveTo(GuiTrigger page)
	{
		if (m_current != null && m_current != page)
		{
			m_current.Hide(true);
		}
		m_current = page;
		page.Show(true);
	}
}
