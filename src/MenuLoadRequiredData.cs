/*
 * Downloads required data files in response to the "LoadRequiredData" event. Begin records the
 * request, compares server versions with stored ones and chooses a first step. Update then runs a
 * small state machine that drives FileUpdateManager through the update list and then the other
 * data files, polling each phase until it finishes. Unless the request runs in the background, the
 * loading screen is shown and other UI cameras under "UI Root (2D)" are disabled meanwhile. DoEnd
 * raises "OnFinishedLoadingRequiredData" with the outcome and resets the request state.
 */
using UnityEngine;
using System.Collections.Generic;
using Belletra;

public class MenuLoadRequiredData : MonoBehaviour
{
	#region SerializeField

	[SerializeField] private UICamera mUiCamera;

	#endregion SerializeField

	#region Enum

	/// <summary>
	/// In this file these values are only compared for equality, never combined as masks.
	/// </summary>
	public enum emTarget
	{
		List = 1 << 0,
		Data = 1 << 1,
		All  = 1 << 2,
	}

	enum emStep
	{
		None,
		BeginGetList,
		EndGetList,
		BeginGetData,
		EndGetData,
	}

	#endregion Enum

	#region Members

	bool   mIsForce;
	bool   mIsBackground;
	/// <summary>
	/// Counts finished requests, including ones that needed no download, and is sent in the finish
	/// event.
	/// </summary>
	int    mLoadCount;
	emTarget mTarget;
	emStep   mStep;
	List<UICamera> mUiCameras; 
	/// <summary>
	/// The same array instance is refilled and passed on every finish event.
	/// </summary>
	object[]       mParameter_5;

	#endregion Members

	#region Mono

	void Awake()
	{
		mIsForce    = false;
		mIsBackground = false;
		mLoadCount    = 0;
		mStep         = emStep.None;
		mUiCameras    = new List<UICamera>(10);
		mParameter_5  = new object[5];
	}

	void Start()
	{
		CollectUICameras();
		RegisterInterestEvent();
	}

	void Update()
	{
		switch (mStep)
		{
		case emStep.BeginGetList : StepBeginGetList(); break;
		case emStep.EndGetList   : StepEndGetList();   break;
		case emStep.BeginGetData : StepBeginGetData(); break;
		case emStep.EndGetData   : StepEndGetData();   break;
		}
	}

	#endregion Mono

	#region Private

	readonly string[] mInterestEvent =
	{
		"LoadRequiredData"
	};

	readonly string mFixExtension = ".bytes";

	void RegisterInterestEvent()
	{
		for (int i = mInterestEvent.Length, j = 0; j < i; j++)
		{
			string v = mInterestEvent[j];
			EventDispatch.RegisterInterest(v, this);
		}
	}
	
	void UnregisterInterestEvent()
	{
		for (int i = mInterestEvent.Length, j = 0; j < i; j++)
		{
			string v = mInterestEvent[j];
			EventDispatch.UnregisterInterest(v, this);
		}
	}

	void GenerateFinishLoading(bool isCompleted)
	{
		// Payload order is completed, target, load count, force, background. These values are
		// taken before DoEnd resets them, so the count is the value before the increment.
		mParameter_5[0] = isCompleted;
		mParameter_5[1] = mTarget;
		mParameter_5[2] = mLoadCount;
		mParameter_5[3] = mIsForce;
		mParameter_5[4] = mIsBackground;
		EventDispatch.GenerateEvent("OnFinishedLoadingRequiredData", mParameter_5);
	}

	bool SetVersionValue(string csvName, string versionDataName)
	{
		CsvFileUpdateInfo csvFUI    = CsvManager.Instance.GetFileUpdateInfo(csvName);
		FileVersionInfo   versionFI = FileVersionManager.Instance.GetInfo(versionDataName);
		
		versionFI.SetNewVersion(csvFUI.Version, csvFUI.ServerFileName);
		
		return versionFI.IsUpdate();
	}

	bool SetVersionValueForList()
	{
		FileVersionInfo versionFI = FileVersionManager.Instance.GetInfo(Constants.FILE_UPDATE_LIST);
		int listVer = ServerParam.updateListVersion;
		// E.g. list version 42 gives FILE_UPDATE_LIST + "_00000042.bytes".
		string listFileName = Constants.FILE_UPDATE_LIST + "_" + listVer.ToString("d8") + ".bytes";
		
		versionFI.SetNewVersion(listVer, listFileName);
		
		return versionFI.IsUpdate();
	}

	bool SetVersionValueForData()
	{
		// Returns true if any of the first five files needs an update; the NG-word file's version
		// is set but does not change the result.
		bool   isUpdate = false;
		string fileName = string.Empty;
		string dataName = string.Empty;
		
		fileName = Constants.FILE_APP_PARAM + mFixExtension;
		dataName = Constants.FILE_APP_PARAM;
		isUpdate |= SetVersionValue(fileName, dataName);
		fileName = Constants.FILE_DATABASE  + mFixExtension;
		dataName = Constants.FILE_DATABASE;
		isUpdate |= SetVersionValue(fileName, dataName);
		fileName = MessageData.mFileNameTable[0] + mFixExtension;
		dataName = Constants.FILE_MESSAGE;
		isUpdate |= SetVersionValue(fileName, dataName);

		
		fileName = Constants.FILE_INSTALL_BASIC + mFixExtension;
		dataName = Constants.FILE_INSTALL_BASIC;
		isUpdate |= SetVersionValue(fileName, dataName);
		fileName = Constants.FILE_INSTALL_UPDATE+ mFixExtension;
		dataName = Constants.FILE_INSTALL_UPDATE;
		isUpdate |= SetVersionValue(fileName, dataName);
		fileName = Constants.FILE_NGWORD+ mFixExtension;
		dataName = Constants.FILE_NGWORD;
		SetVersionValue(fileName, dataName);
		
		return isUpdate;
	}

	void StepBeginGetList()
	{
		FileUpdateManager.Instance.BeginUpdateList(mIsForce);
		mStep = emStep.EndGetList;
	}

	void StepEndGetList()
	{
		FileUpdateManager.Instance.Update();
		if (!FileUpdateManager.Instance.isFinished) return;
		// The request ends here if only the list was asked for or the list download failed.
		// Otherwise data versions are set and the data phase runs; the result of that version
		// check is not used.
		if (mTarget == emTarget.List || !FileUpdateManager.Instance.isCompleted) DoEnd(FileUpdateManager.Instance.isCompleted);
		else
		{
			SetVersionValueForData();
			mStep = emStep.BeginGetData;
		}
	}

	void StepBeginGetData()
	{
		FileUpdateManager.Instance.BeginOther(mIsForce);
		mStep = emStep.EndGetData;
	}

	void StepEndGetData()
	{
		FileUpdateManager.Instance.Update();
		if (!FileUpdateManager.Instance.isFinished) return;
		DoEnd(FileUpdateManager.Instance.isCompleted);
	}

	void DoBegin()
	{
		if (!mIsBackground)
		{
			EnableOtherUIs(false);
			GuiTrigger trigger = GetComponent<GuiTrigger>();
			trigger.Show();
		}
	}

	void DoEnd(bool isCompleted)
	{
		GenerateFinishLoading(isCompleted);
		// When Begin found nothing to update, the step is still None and DoBegin never showed the
		// screen, so there is nothing to hide.
		if (!mIsBackground && mStep != emStep.None)
		{
			GuiTrigger trigger = GetComponent<GuiTrigger>();
			trigger.Hide();
			EnableOtherUIs(true);
		}
		mIsForce = false;
		mIsBackground = false;
		mLoadCount++;
		// Resets the target to All so that the next request starts from a known default.
		mTarget = emTarget.All;
		mStep = emStep.None;
	}

	void CollectUICameras()
	{
		mUiCameras.Clear();
		GameObject root = GameObject.Find ("UI Root (2D)");
		if (root)
		{
			UICamera[] cameras = root.GetComponentsInChildren<UICamera>();
			for (int i = 0; i < cameras.Length; i++)
			{
				// The loading screen's own camera is skipped so it stays active while the others
				// are disabled.
				if (mUiCamera == cameras[i]) continue;
				mUiCameras.Add(cameras[i]);
			}
		}
	}

	void EnableOtherUIs(bool enable)
	{
		for (int i = mUiCameras.Count, j = 0; j < i; j++)
		{
			UICamera camera = mUiCameras[j];
			if (null != camera) camera.enabled = enable;
		}
	}

	void Event_LoadRequiredData(emTarget target, bool isForce, bool isBackground)
	{
		Begin(isForce, isBackground, target);
	}

	/// <summary>
	/// A forced request always starts a phase, and a Data target skips the list. A non-forced
	/// request starts only if the version check reports an update; otherwise it finishes at once as
	/// completed.
	/// </summary>
	void Begin(bool isForce, bool isBackground, emTarget target)
	{
		mIsForce = isForce;
		mIsBackground = isBackground;
		mTarget = target;
		if (mIsForce)
		{
			if (mTarget == emTarget.List || mTarget == emTarget.All)
			{
				SetVersionValueForList();
				mStep = emStep.BeginGetList;
			}
			else
			{
				mStep = emStep.BeginGetData;
			}
			DoBegin();
		}
		else
		{
			if (mTarget == emTarget.List || mTarget == emTarget.All)
			{
				if (SetVersionValueForList())
				{
					mStep = emStep.BeginGetList;
				}
			}
			else
			{
				if (SetVersionValueForData())
				{
					mStep = emStep.BeginGetData;
				}
			}
			if (mStep != emStep.None)
			{
				DoBegin();
			}
			else
			{
				DoEnd(true);
			}
		}
	}

	#endregion Private
}
