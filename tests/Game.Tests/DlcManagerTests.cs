/*
 * Checks the bundle manager through the code that uses it: the install routine, the boss model,
 * the menu pictures, reference-counted loads, cancelling, and retrying a failed download. Each
 * test starts with a new manager instance. Tests run frames and then read two private collections
 * by reflection. The manager's entry table shows which bundles are held, and the bundle manager's
 * request list shows which downloads are in flight. The last test also involves the communication
 * error watcher, whose dialog's Reload button fetches the failed pictures again.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// DLCManager and its users: the install list, the boss model, the menu pictures, and the rules
/// of loading and unloading a bundle.
/// </summary>
public class DlcManagerTests : SceneTest
{
	/// <summary>
	/// Plain listener. EventDispatch calls its Event_-prefixed methods for the events it registers
	/// under the same names, and the counters record how often each event came.
	/// </summary>
	class Listener
	{
		public int m_emerald;
		public int m_disappeared;

		void Event_OnEggmanGetEmerald()
		{
			m_emerald++;
		}

		void Event_OnEggmanDisappeared()
		{
			m_disappeared++;
		}
	}

	/// <summary>
	/// Statics are cleared before Create so that no instance or entries from another test remain in
	/// the singleton.
	/// </summary>
	public DlcManagerTests()
	{
		ClearStatics(typeof(DLCManager));
		DLCManager.Create();
	}

	/// <summary>
	/// Returns the bundle paths held in the manager's private m_entries dictionary. HomeItemTests
	/// reuses it to check that a tile released its picture.
	/// </summary>
	internal static string[] Loaded()
	{
		return Get<IDictionary>(DLCManager.Instance, "m_entries").Keys.Cast<string>().ToArray();
	}

	/// <summary>
	/// Returns the bundle manager's private m_requests list. Its Count is the number of downloads
	/// still pending.
	/// </summary>
	static IList Requests()
	{
		return Get<IList>(AssetBundleManager.Instance, "m_requests");
	}

	/// <summary>
	/// Calls done only after the wrapped routine has finished, so the caller learns when Execute is
	/// over.
	/// </summary>
	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return routine;
		done();
	}

	/// <summary>
	/// The component is added to an inactive object so its fields can be set by reflection before
	/// activation starts it up.
	/// </summary>
	static T Inactive<T>(string name = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void InstallLoadsItsListOneAfterAnotherAndFinishes()
	{
		DLCInstall install = Add<DLCInstall>();
		bool done = false;
		install.StartCoroutine(Then(install.Execute(), () => done = true));
		int frames = 0;
		// most keeps the largest number of requests seen in any frame, so a value of 1 proves the
		// entries are fetched one at a time.
		int most = 0;
		for (; frames < 30 && !done; frames++)
		{
			most = Math.Max(most, Requests().Count);
			Frames(1);
		}
		// A frame for each of the 13 entries, and one for the routine waiting on Execute.
		Assert.True(done);
		Assert.Equal(1, most);
		Assert.Equal(14, frames);
		// After the install, nothing is left in the entry table.
		Assert.Empty(Loaded());
		Assert.True(DLCManager.Instance.IsCanceled());
	}

	[Fact]
	public void EggmanLoadsPlaysDisappearsAndHidesAtGameEnd()
	{
		Transform anchor = new GameObject("Anchor").transform;
		Eggman eggman = Inactive<Eggman>();
		// m_transform is set while the object is inactive, so the loaded model is put under the
		// anchor and can be found as its first child.
		Set(eggman, "m_transform", anchor);
		eggman.gameObject.SetActive(true);
		Listener listener = new Listener();
		EventDispatch.RegisterInterest(new[] { "OnEggmanGetEmerald", "OnEggmanDisappeared" }, listener);
		// One frame lets the component finish starting up before Load is called.
		Frames(1);

		eggman.Load();
		Frames(1);
		Assert.True(eggman.IsLoaded());
		GameObject model = anchor.GetChild(0).gameObject;
		Assert.False(model.activeSelf);
		// The model is loaded but hidden, and its bundle is no longer held in the entry table.
		Assert.Empty(Loaded());

		// The clip lasts 2 s, the emerald comes 4 s after play.
		eggman.play();
		Assert.True(model.activeSelf);
		// 62 frames pass the end of the 2 s clip, which hides the model, but not the 4 s emerald
		// event; the next 60 frames pass that too.
		Frames(62);
		Assert.Equal(1, listener.m_disappeared);
		Assert.False(model.activeSelf);
		Assert.Equal(0, listener.m_emerald);
		Frames(60);
		Assert.Equal(1, listener.m_emerald);

		eggman.play();
		// Finishing the game in the middle of a play hides the model and stops the animation
		// without waiting for any frames.
		EventDispatch.GenerateEvent("OnGameFinished");
		Assert.False(model.activeSelf);
		Assert.False(eggman.IsAnim);

		// Without its model it lets the game be suspended and finish.
		eggman.Destroy();
		EventDispatch.GenerateEvent("OnGameSuspended");
		EventDispatch.GenerateEvent("OnGameFinished");
		Assert.False(eggman.IsLoaded());
	}

	[Fact]
	public void MenuPicturesLoadByIdFollowTheSelectionAndReleaseWhenDisabled()
	{
		MenuTexture menu = Inactive<MenuTexture>();
		UITexture texture = menu.gameObject.AddComponent<UITexture>();
		Set(menu, "m_defaultId", 330001);
		Set(menu, "m_cacheClear", true);
		MenuCharacterPortrait portrait = Inactive<MenuCharacterPortrait>();
		UITexture portraitTexture = AddChild<UITexture>(portrait);
		Set(portrait, "m_texture", portraitTexture);
		Set(portrait, "m_cacheClear", true);
		menu.gameObject.SetActive(true);
		portrait.gameObject.SetActive(true);
		Frames(1);
		Assert.Equal("330001", texture.mainTexture.name);

		// After a new selection, the portrait hides its texture until the matching picture arrives
		// one frame later.
		MenuCharacterList.CurrentCharacterSelection = (CharacterManager.Type)2;
		EventDispatch.GenerateEvent("OnCharacterSelect");
		Assert.False(portraitTexture.enabled);
		Frames(1);
		Assert.Equal("330002", portraitTexture.mainTexture.name);
		Assert.True(portraitTexture.enabled);

		portrait.gameObject.SetActive(false);
		menu.gameObject.SetActive(false);
		// With m_cacheClear set, disabling each widget releases its bundle, so nothing stays held.
		Assert.Empty(Loaded());
	}

	[Fact]
	public void ACountedPictureStaysWhileAnyHolderRemains()
	{
		int arrived = 0;
		// Two loads are requested before any frame runs, and both callbacks fire when the bundle
		// arrives. The third load finds the bundle already there and calls back at once, before
		// any further frame, which makes the count 3.
		DLCManager.LoadWithRefCnt(330003, result => arrived++, null);
		DLCManager.LoadWithRefCnt(330003, result => arrived++, null);
		Frames(1);
		DLCManager.LoadWithRefCnt(330003, result => arrived++, null);
		Assert.Equal(3, arrived);

		DLCManager.UnloadWithRefCnt(330003);
		DLCManager.UnloadWithRefCnt(330003);
		// Three loads need three unloads; after two, the bundle is still held.
		Assert.Equal(new[] { "Texture/330003.unity3d" }, Loaded());
		DLCManager.UnloadWithRefCnt(330003);
		Assert.Empty(Loaded());
		// A fourth unload, with nothing held, is still accepted and the test ends without an
		// exception.
		DLCManager.UnloadWithRefCnt(330003);
	}

	[Fact]
	public void CancelDropsTheCallbackAndUnloadLetsItComeFirst()
	{
		string called = null;
		string key = DLCManager.Instance.Load(DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA, "Eggman_0", result => called = "success", result => called = "failure");
		// Cancelling straight after the load means neither the success nor the failure callback
		// ever runs. IsCanceled only turns true after the next frame.
		DLCManager.Instance.UnloadWithCancel(key);
		Assert.False(DLCManager.Instance.IsCanceled());
		Frames(1);
		Assert.True(DLCManager.Instance.IsCanceled());
		Assert.Null(called);

		bool arrived = false;
		key = DLCManager.Instance.Load(DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA, "Eggman_0", result => arrived = true, null);
		// A plain Unload, unlike the cancelling one, still lets the success callback arrive on the
		// next frame. Afterwards nothing stays held.
		DLCManager.Instance.Unload(key);
		Assert.True(DLCManager.Instance.IsCanceled());
		Frames(1);
		Assert.True(arrived);
		Assert.Empty(Loaded());
	}

	[Fact]
	public void AFailedDownloadIsTriedAgainThenTheWatcherReloadsItForItsHolder()
	{
		MenuTests.ResetStatics();
		MenuTests.BootMenus();
		ErrorDialogProperties dialog = Add<ErrorDialogProperties>();
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", dialog);
		// The file server moves to a folder of this test.
		Application.dataPath = Path.Combine(m_dataDir, "a", "b");
		string folder = Path.Combine(m_dataDir, "ServerData", "Common", "_" + global::Language.GetExtension().ToLower(), "Texture");
		Directory.CreateDirectory(folder);
		// 310001 gets a file that is not a bundle, so it fails with a null texture; 310002 gets no
		// file at all.
		File.WriteAllText(Path.Combine(folder, "310001.unity3d"), "not a bundle");
		string failures = string.Empty;
		Texture shown = null;
		DLCManager.Instance.Load(310001, null, result => failures += "bad:" + (result.Texture == null) + " ");
		DLCManager.Instance.Load(310002, result => shown = result.Texture, result => failures += "missing");
		// The second queued request belongs to 310002. It is taken before any frame runs, so its
		// retry state can be checked afterwards.
		AssetBundleRequest missing = (AssetBundleRequest)Requests()[1];
		Frames(1);
		Assert.True(missing.IsRetry());
		// Two frames after the retry, both failure callbacks have run, the broken file first.
		Frames(2);
		Assert.Equal("bad:True missing", failures);
		Frames(MenuTests.SETTLE);
		Assert.Equal(MenuTests.Text("ERROR_RELOAD"), dialog.messageLabel.text);

		string placeholder = Path.Combine(Root, "ServerData", "Common", "_en", "Texture", "330002.unity3d");
		// Both names now hold a real picture bundle. Pressing Reload loads them again for the
		// callbacks still waiting, so 310002's success callback receives the texture named
		// "330002" and the dialog goes idle.
		File.Copy(placeholder, Path.Combine(folder, "310001.unity3d"), true);
		File.Copy(placeholder, Path.Combine(folder, "310002.unity3d"));
		MenuTests.Press("Reload");
		Frames(MenuTests.SETTLE);
		Assert.Equal("330002", shown.name);
		Assert.True(dialog.guiTrigger.Idling);
	}
}
