/*
 * Boots the Belletra services from a Unity component and holds the latest server time values for
 * other code. Awake creates the platform settings first, since Unity runs Awake before Start.
 * Start then creates the managers in a fixed order and initializes Pnote. Resuming the app clears
 * the badge count.
 */
using UnityEngine;
using Belletra;

public class BelletraComponents : MonoBehaviour
{
	private static BelletraComponents mInstance = null;
	public static BelletraComponents Instance { get { return mInstance; } }
	private long mLastNetServerTime;
	public long LastNetServerTime
	{
		get { return mLastNetServerTime; }
		set { mLastNetServerTime = value; }
	}
	private long mTimeDifference;
	public long TimeDifference
	{
		get { return mTimeDifference; }
		set { mTimeDifference = value; }
	}

	public string TestLoginId { get; set; }

	public string TestNoahId { get; set; }

	/// <summary>
	/// Assigns the static instance when constructed, so the most recently constructed component is
	/// the one Instance returns.
	/// </summary>
	public BelletraComponents()
	{
		mInstance = this;
		this.TestLoginId = string.Empty;
		this.TestNoahId = "0";
	}

	void Awake()
	{
		Belletra.BelletraPlatformSettings.Create();
	}
	void Start()
	{
		Belletra.RsaController.Create();
		Belletra.CsvManager.Create();
		Belletra.DbManager.Create();
		Belletra.DLCManager.Create();
		Belletra.FileVersionManager.Create();
		Belletra.FileUpdateManager.Create();
		Belletra.NGWordManager.Create();

		// Pnote is initialized in production mode only for the RELEASE and APPLICATION action
		// servers.
		bool isProduction = false;
		switch (Belletra.Env.actionServerType)
		{
			case Belletra.Env.ActionServerType.RELEASE:
			case Belletra.Env.ActionServerType.APPLICATION:
				isProduction = true;
				break;
		}
		Belletra.Pnote.Initialize(isProduction);

	}
	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			Belletra.BelletraPlatformSettings.Instance.ClearBadgeCount();
		}
	}

	void OnNukingLevel()
	{
		Destroy(this);
	}
}
