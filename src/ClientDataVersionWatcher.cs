using UnityEngine;
using Belletra;

/// <summary>
/// Watches the client data version once the login has loaded it: when the server reports an
/// update-list version (ServerParam.updateListVersion) newer than the one loaded, and no login
/// runs, the required data are reloaded in the background, forced as the login loads them (so a
/// reload after a failure fetches every file again), once for that version.
/// </summary>
public class ClientDataVersionWatcher : MonoBehaviour
{
	static ClientDataVersionWatcher s_instance = null;

	bool m_watching;
	bool m_loading;
	int m_requestedVersion;

	public static ClientDataVersionWatcher Instance
	{
		get { return s_instance; }
	}

	public void BeginWatch()
	{
		m_watching = true;
	}

	void Awake()
	{
		s_instance = this;
		EventDispatch.RegisterInterest("OnFinishedLoadingRequiredData", this);
	}

	void Update()
	{
		if (!m_watching || m_loading || MenuServerLogin.IsBusy)
		{
			return;
		}
		int serverVersion = ServerParam.updateListVersion;
		if (serverVersion > FileVersionManager.Instance.GetInfo(Constants.FILE_UPDATE_LIST).currentVersion && serverVersion != m_requestedVersion)
		{
			m_loading = true;
			m_requestedVersion = serverVersion;
			EventDispatch.GenerateEvent("LoadRequiredData", MenuLoadRequiredData.emTarget.All, true, true);
		}
	}

	void Event_OnFinishedLoadingRequiredData(bool isCompleted, MenuLoadRequiredData.emTarget target, int count, bool isForce, bool isBackground)
	{
		m_loading = false;
	}
}
