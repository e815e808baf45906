using System.Collections;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The Texture and AssetBundle test screens, loading the placeholder bundles of ServerData/.
/// </summary>
public class DlcScreenTests : SceneTest
{
	class FlowListener
	{
		public string m_flow;

		void Event_OnTestBootNextFlow(TestBootState.emFlow prevFlow, TestBootState.emFlow nextFlow)
		{
			m_flow = prevFlow + ">" + nextFlow;
		}
	}

	public DlcScreenTests()
	{
		ClearStatics(typeof(DLCManager));
		DLCManager.Create();
	}

	/// <summary>
	/// A screen with its texture widget, as the boot scene holds it, then opened.
	/// </summary>
	static T Screen<T>(out UITexture texture) where T : TestBoot_TestBase
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T screen = go.AddComponent<T>();
		texture = AddChild<UITexture>(screen);
		Set(screen, "mUITexture", texture);
		go.SetActive(true);
		Frames(1);
		return screen;
	}

	static void Load(string button, params string[] fields)
	{
		for (int i = 0; i < fields.Length; i++)
		{
			EngineRuntime.QueueTyping(i, fields[i]);
		}
		Frames(1);
		EngineRuntime.QueueClick(button);
		Frames(8);
	}

	static bool Shows(string text)
	{
		return EngineRuntime.LastFrameControls.Any(c => c.Text == text);
	}

	static string[] Loaded()
	{
		return Get<IDictionary>(DLCManager.Instance, "m_entries").Keys.Cast<string>().ToArray();
	}

	[Fact]
	public void TextureScreenShowsTheBundleOfAnIdAndUnloadsItAgain()
	{
		UITexture texture;
		Screen<TestBoot_TestTexture>(out texture);
		FlowListener listener = new FlowListener();
		EventDispatch.RegisterInterest(TestBootState.TransitionFlowEventName, listener);

		Load("Load", "330001");
		Assert.True(texture.gameObject.activeSelf);
		Assert.Equal("330001", texture.mainTexture.name);
		Assert.Equal(128f, texture.transform.localScale.x);
		Assert.True(Shows("Path:" + Env.MakeFileURL("Texture/330001.unity3d", true)));

		// A second load unloads the first.
		Load("Load", "330002");
		Assert.Equal("330002", texture.mainTexture.name);
		Assert.Equal(new[] { "Texture/330002.unity3d" }, Loaded());

		// An id without a bundle ends in the failure callback: the menu is back, nothing shown.
		Load("Load", "999999");
		Assert.False(texture.gameObject.activeSelf);
		Assert.True(Shows("Path:" + Env.MakeFileURL("Texture/999999.unity3d", true)));
		Assert.Contains(EngineRuntime.LastFrameControls, c => c.Text == "Load");

		// A cleared id loads nothing: the menu is back.
		Load("Load", "");
		Assert.Contains(EngineRuntime.LastFrameControls, c => c.Text == "Load");

		Load("Back");
		Assert.Equal("Texture>Main", listener.m_flow);
		Assert.Empty(Loaded());
	}

	[Fact]
	public void AssetBundleScreenShowsTurnsAndZoomsWhatItLoads()
	{
		Camera camera = Add<Camera>("Main Camera");
		UITexture texture;
		TestBoot_TestAssetBundle screen = Screen<TestBoot_TestAssetBundle>(out texture);
		Assert.Equal(LightType.Directional, screen.GetComponentInChildren<Light>().type);

		Load("Load Tex", "ssh_grass_01_d");
		Assert.Equal("ssh_grass_01_d", texture.mainTexture.name);
		Assert.True(Shows("Path:" + Env.MakeFileURL("Texture/ssh_grass_01_d.unity3d", true)));

		// The character is framed by its box (height 2 from y 0): five heights back, at mid height.
		Load("Load Chara", "Eggman_0");
		GameObject model = Get<GameObject>(screen, "mLoadObject");
		Assert.Equal("Eggman_0(Clone)", model.name);
		Assert.False(texture.gameObject.activeSelf);
		Assert.Equal(-10f, camera.transform.localPosition.z);
		Assert.Equal(1f, camera.transform.localPosition.y);

		// A drag of 60 pixels turns it by 30 degrees; a pinch to twice the distance zooms in 4x.
		foreach (float x in new[] { 100f, 100f, 160f })
		{
			EngineRuntime.QueueTouch(new Vector2(x, 100f));
		}
		Frames(3);
		Assert.Equal(Mathf.Cos(Mathf.PI / 6f), (model.transform.rotation * Vector3.right).x, 4);
		EngineRuntime.QueueTouch(new Vector2(100f, 100f), new Vector2(200f, 100f));
		EngineRuntime.QueueTouch(new Vector2(100f, 100f), new Vector2(300f, 100f));
		Frames(2);
		Assert.Equal(15f, camera.fieldOfView, 3);

		Load("Reset");
		Assert.Equal(60f, camera.fieldOfView);
		Assert.Equal(1f, (model.transform.rotation * Vector3.right).x, 4);

		Load("Load Stage", "/Track/SeasideHill/Grass", "Grass");
		Assert.Equal("Grass(Clone)", Get<GameObject>(screen, "mLoadObject").name);
		Assert.True(model == null);

		Load("Load Chao", "420000");
		Assert.Equal("420000(Clone)", Get<GameObject>(screen, "mLoadObject").name);
		Assert.Equal(-2.5f, camera.transform.localPosition.z);

		Load("Clear");
		Assert.Null(Get<GameObject>(screen, "mLoadObject"));
		Assert.Empty(Loaded());
		Assert.DoesNotContain(EngineRuntime.AllObjects, o => o.name.EndsWith("(Clone)"));
	}
}
