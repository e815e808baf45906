using System;
using UnityEngine;

namespace Belletra
{
	public abstract class BelletraPlatformSettings
	{
		private static BelletraPlatformSettings mInstance = null;
		public static BelletraPlatformSettings Instance { get { return mInstance; } }

		public BelletraPlatformSettings()
		{
			mInstance = this;
		}
		public static void Create()
		{
			if (null == mInstance)
			{
#if UNITY_ANDROID && !UNITY_EDITOR
				new BelletraPlatformSettings_Android();
#else
				new BelletraPlatformSettings_Default();
#endif
				if (null != mInstance)
				{
					mInstance.Intialize();
				}
			}
			Instance.EnableLog(UnityEngine.Debug.isDebugBuild);
		}

		protected abstract void Intialize();

		public virtual string GetDeviceName()
		{
			string deviceName = UnityEngine.SystemInfo.deviceModel;
			deviceName = deviceName.Replace(" ", "_");
			return deviceName;
		}
		public virtual string GetDeviceUniqueId()
		{
			return "DeviceUniqueId(Editor)";
		}

		public abstract NetworkReachability GetNetworkReachability();

		public virtual void ShowCloseDialog(string title, string message, string yes, string no)
		{
		}
		public virtual void EnableLog(bool enabled)
		{
		}
		public virtual void ClearBadgeCount()
		{ }
		public virtual float GetScreenWidth()
		{
			return UnityEngine.Screen.width;
		}
		public virtual float GetScreenHeight()
		{
			return UnityEngine.Screen.height;
		}


		public class BelletraPlatformSettings_Android : BelletraPlatformSettings
		{
			private UnityEngine.AndroidJavaClass mPlayer;
			private AndroidJavaObject mActivity;

			private string mDeviceUniqueId;

			public BelletraPlatformSettings_Android()
			{}

			protected override void Intialize()
			{
				this.mPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				this.mActivity = this.mPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				this.mDeviceUniqueId = this.mActivity.CallStatic<string>("GetDeviceUniqueId");
			}
			public override NetworkReachability GetNetworkReachability()
			{
				return Application.internetReachability;
			}
			public override string GetDeviceUniqueId()
			{
				return this.mDeviceUniqueId;
			}

			public override void EnableLog(bool enabled)
			{
				this.mActivity.CallStatic("EnableLog", enabled);
			}
		}

		public class BelletraPlatformSettings_Default : BelletraPlatformSettings
		{
			public BelletraPlatformSettings_Default()
			{}
			protected override void Intialize()
			{}
			public override NetworkReachability GetNetworkReachability()
			{
				return Application.internetReachability;
			}
		}
	}
}
