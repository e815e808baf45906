using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belletra;
using UnityEngine;
using Xunit;

/// <summary>
/// The required-data load from the file server (ServerData/): the update list, then the data
/// files it names, their versions, the fallback to the default files, messages and NG words.
/// </summary>
public class DataLoadTests : SceneTest
{
	private readonly List<object[]> m_finished = new List<object[]>();
	private readonly MenuLoadRequiredData m_loader;

	public DataLoadTests()
	{
		foreach (Type type in new[] { typeof(FileVersionManager), typeof(CsvManager), typeof(DbManager), typeof(FileUpdateManager), typeof(LanguageStrings), typeof(NGWordManager) })
		{
			ClearStatics(type);
		}
		Env.fileServerType = Env.FileServerType.PC;
		ServerParam.updateListVersion = 1;
		new GameObject("Global State").AddComponent<LanguageStrings>();
		FileVersionManager.Create();
		CsvManager.Create();
		DbManager.Create();
		FileUpdateManager.Create();
		m_loader = Add<GuiTrigger>("LoadRequiredData").gameObject.AddComponent<MenuLoadRequiredData>();
		EventDispatch.RegisterInterest("OnFinishedLoadingRequiredData", this);
	}

	private void Event_OnFinishedLoadingRequiredData(bool isCompleted, MenuLoadRequiredData.emTarget target, int count, bool isForce, bool isBackground)
	{
		m_finished.Add(new object[] { isCompleted, target, count, isForce, isBackground });
	}

	private object[] Load(MenuLoadRequiredData.emTarget target, bool isForce, bool isBackground)
	{
		Frames(1);
		m_finished.Clear();
		EventDispatch.GenerateEvent("LoadRequiredData", target, isForce, isBackground);
		for (int i = 0; i < 10 && m_finished.Count == 0; i++)
		{
			Frames(1);
		}
		return Assert.Single(m_finished);
	}

	private static int Version(string name)
	{
		return FileVersionManager.Instance.GetInfo(name).currentVersion;
	}

	/// <summary>
	/// A copy of ServerData/ in the test's folder, which the file server URLs then point at.
	/// </summary>
	private string CopyServer()
	{
		string server = Path.Combine(m_dataDir, "ServerData");
		foreach (string file in Directory.GetFiles(Path.Combine(Root, "ServerData"), "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(server, Path.GetRelativePath(Path.Combine(Root, "ServerData"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		Application.dataPath = Path.Combine(m_dataDir, "host", "Data");
		return server;
	}

	[Fact]
	public void AllForcedInTheBackgroundFetchesTheListAndEveryDataFile()
	{
		Assert.Equal(new object[] { true, MenuLoadRequiredData.emTarget.All, 0, true, true }, Load(MenuLoadRequiredData.emTarget.All, true, true));

		Assert.Equal(1, Version(Constants.FILE_UPDATE_LIST));
		Assert.Equal(1, Version(Constants.FILE_DATABASE));
		Assert.Equal(1, Version(Constants.FILE_MESSAGE));
		Assert.Equal(1, Version(Constants.FILE_APP_PARAM));
		Assert.Equal("database.bytes", CsvManager.Instance.GetFileUpdateInfo("database.bytes").ServerFileName);
		Assert.False(CsvManager.Instance.GetAppParam().isEmpty);
		Assert.Equal(3, DbManager.Instance.GetDbCtrMission().Count);
		Assert.False(m_loader.GetComponent<GuiTrigger>().Visible);
	}

	[Fact]
	public void ListInTheForegroundShowsItsPageWithTheOtherCamerasOffUntilItEnds()
	{
		GameObject root = new GameObject("UI Root (2D)");
		UICamera other = AddChild<UICamera>(root.transform);
		UICamera own = AddChild<UICamera>(root.transform);
		Set(m_loader, "mUiCamera", own);
		Frames(1);
		EventDispatch.GenerateEvent("LoadRequiredData", MenuLoadRequiredData.emTarget.List, false, false);
		Assert.True(m_loader.GetComponent<GuiTrigger>().Visible);
		Assert.False(other.enabled);
		Assert.True(own.enabled);

		Frames(3);
		Assert.Equal(new object[] { true, MenuLoadRequiredData.emTarget.List, 0, false, false }, Assert.Single(m_finished));
		Assert.False(m_loader.GetComponent<GuiTrigger>().Visible);
		Assert.True(other.enabled);
		Assert.Equal(1, Version(Constants.FILE_UPDATE_LIST));
		Assert.Equal(0, Version(Constants.FILE_DATABASE));

		// Nothing newer: it ends at once, a success, without showing its page.
		Assert.Equal(new object[] { true, MenuLoadRequiredData.emTarget.List, 1, false, false }, Load(MenuLoadRequiredData.emTarget.List, false, false));
		Assert.True(other.enabled);
	}

	[Fact]
	public void DataNotForcedFetchesOnlyTheFilesWithANewerVersion()
	{
		Load(MenuLoadRequiredData.emTarget.List, true, true);
		FileVersionInfo database = FileVersionManager.Instance.GetInfo(Constants.FILE_DATABASE);
		database.SetNewVersion(1, string.Empty);
		database.UpdateCurrentVersion();

		Assert.Equal(new object[] { true, MenuLoadRequiredData.emTarget.Data, 1, false, true }, Load(MenuLoadRequiredData.emTarget.Data, false, true));
		Assert.Equal(0, DbManager.Instance.GetDbCtrMission().Count);
		Assert.False(CsvManager.Instance.GetAppParam().isEmpty);
		Assert.Equal(1, Version(Constants.FILE_MESSAGE));
	}

	[Fact]
	public void AMissingListFallsBackToTheDefaultOne()
	{
		ServerParam.updateListVersion = 9;

		Assert.True((bool)Load(MenuLoadRequiredData.emTarget.List, true, true)[0]);
		Assert.Equal(9, Version(Constants.FILE_UPDATE_LIST));
		Assert.Equal(1, CsvManager.Instance.GetFileUpdateInfo("message.bytes").Version);
	}

	[Fact]
	public void AFileMissingWithItsDefaultFailsTheLoad()
	{
		string server = CopyServer();
		File.Delete(Path.Combine(server, "Win", "database.bytes"));
		File.Delete(Path.Combine(server, "Common", "_en", "message.bytes"));

		Assert.False((bool)Load(MenuLoadRequiredData.emTarget.All, true, true)[0]);
		Assert.True(DbManager.Instance.IsFailed);
		Assert.True(LanguageStrings.First.IsFailed);
		Assert.Equal("Ranking", LanguageStrings.First.GetString("RANKING_TITLE"));
		Assert.False(CsvManager.Instance.GetAppParam().isFailed);
	}

	[Fact]
	public void AFailedFileKeepsItsOldVersionSoTheNextLoadFetchesItAgain()
	{
		string database = Path.Combine(CopyServer(), "Win", "database.bytes");
		Load(MenuLoadRequiredData.emTarget.List, true, true);
		File.Move(database, database + ".away");
		Assert.False((bool)Load(MenuLoadRequiredData.emTarget.Data, false, true)[0]);
		Assert.Equal(0, Version(Constants.FILE_DATABASE));
		Assert.Equal(1, Version(Constants.FILE_MESSAGE));

		File.Move(database + ".away", database);
		Assert.True((bool)Load(MenuLoadRequiredData.emTarget.Data, false, true)[0]);
		Assert.Equal(1, Version(Constants.FILE_DATABASE));
		Assert.Equal(3, DbManager.Instance.GetDbCtrMission().Count);
	}

	[Fact]
	public void ReloadAfterAFailedBackgroundLoadFetchesTheFailedFileAgain()
	{
		string database = Path.Combine(CopyServer(), "Win", "database.bytes");
		File.Move(database, database + ".away");
		GameObject login = new GameObject("MenuServerLogin");
		login.AddComponent<GuiTrigger>();
		login.AddComponent<MenuServerLogin>();
		ErrorDialogProperties dialog = Add<ErrorDialogProperties>();
		Set(Add<CommunicationErrorWatcher>(), "m_dialogProperties", dialog);
		Add<ClientDataVersionWatcher>().BeginWatch();
		EventDispatch.GenerateEvent("OnBeginLoginFlow");
		EventDispatch.GenerateEvent("OnEndLoginFlow", true, false, false);
		Frames(2 * MenuTests.SETTLE);
		Assert.False((bool)Assert.Single(m_finished)[0]);
		Assert.Equal(MenuTests.Text("ERROR_RELOAD"), dialog.messageLabel.text);

		File.Move(database + ".away", database);
		MenuTests.Press("Reload");
		Assert.True((bool)m_finished.Last()[0]);
		Assert.False(DbManager.Instance.IsFailed);
	}

	[Fact]
	public void GetStringAnswersFromTheDownloadedMessageFile()
	{
		Assert.Equal("Ranking", LanguageStrings.First.GetString("RANKING_TITLE"));
		string server = CopyServer();
		File.WriteAllText(Path.Combine(server, "Common", "_en", "message_00000002.bytes"), "RANKING_TITLE=Top players\n");
		File.WriteAllText(Path.Combine(server, "Win", "update_list_00000002.bytes"), "file,version,server_file\nmessage.bytes,2,message_00000002.bytes\n");
		ServerParam.updateListVersion = 2;

		Assert.True((bool)Load(MenuLoadRequiredData.emTarget.All, false, true)[0]);
		Assert.Equal("Top players", LanguageStrings.First.GetString("RANKING_TITLE"));
		Assert.Equal("CHARACTER_SONIC", LanguageStrings.First.GetString("CHARACTER_SONIC"));
		Assert.Equal(0, DbManager.Instance.GetDbCtrMission().Count);
	}

	[Fact]
	public void TheTestMenusServerListIsTheOneTheUpdateListNames()
	{
		NGWordManager.Create();
		NGWordManager.Instance.LoadFromResources("test/ngword");
		Load(MenuLoadRequiredData.emTarget.All, true, true);
		Assert.True(NGWordManager.Instance.IsUpdate());

		Add<TestBoot_TestNgWord>();
		EngineRuntime.QueueClick("Load from Server");
		Frames(1);
		EngineRuntime.QueueTyping(0, "xRestrictedx");
		Frames(1);
		EngineRuntime.QueueClick("Check");
		Frames(2);
		Assert.Contains(EngineRuntime.LastFrameControls, c => c.Text.StartsWith("Result : Check : Contains NG word!!!"));
		Assert.Contains(EngineRuntime.LastFrameControls, c => c.Text == "HashSet.Count=6");
		Assert.False(NGWordManager.Instance.IsUpdate());
	}
}
