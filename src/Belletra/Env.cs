using UnityEngine;

namespace Belletra
{
	public class Env
	{
		public const long BuildTime = 1460531895L;

		private const float BaseWidth = 960f;

		private const float BaseHeight = 640f;

		private const float BaseAspect = 1.5f;

		private static Env.Region mRegion;

		public static bool mEnableLoadFromStorage = false;

		public static bool IsScShot = false;

		public static bool mEnablePushNotification = true;

		private static string[] mActionServerUrlTable = new string[]
		{
			"http://192.168.210.212/sdl/",
			"http://localhost/sdl/",
			"http://dev.game-api.example/sdn/",
			"http://stg.game-api.example/sdn/",
			"http://common.game-api.example/sdn/",
			"http://qa.game-api.example/sdn/"
		};

		private static string[] mFileServerUrlTable = new string[]
		{
			"/../../ServerData/",
			"http://192.168.210.212/client/app/client_data_test/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_dev/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_stg/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_pro/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_app/"
		};

		private static string[][] mFileServerUrlSeparatorTable = new string[][]
		{
			new string[]
			{
				string.Empty
			},
			new string[]
			{
				"client/app/client_data_test/"
			},
			new string[]
			{
				"sonicdashn/app/client_data_dev/"
			},
			new string[]
			{
				"sonicdashn/app/client_data_stg/"
			},
			new string[]
			{
				"sonicdashn/app/client_data_pro/"
			},
			new string[]
			{
				"sonicdashn/app/client_data_app/"
			}
		};

		private static bool mForceDownloadImage = false;

		private static string[] mUrlSeparatorMyPCPC = new string[]
		{
			"/StreamingAssets/"
		};

		private static string[] mUrlSeparatorMyPCAndroid = new string[]
		{
			"!/assets/"
		};

		private static Env.ActionServerType mActionServerType = Env.ActionServerType.RELEASE;

		private static Env.FileServerType mFileServerType = Env.FileServerType.RELEASE;

		private static string mVersionName = "1.0.5";

		private static string mServerVersion = "1.0.5";

		private static string mLineVersion = "1.0.5";

		private static string mAtlasTextureExportFolder = "AtlasTexture";

		public static bool enableLoadFromStorage
		{
			get
			{
				return Env.mEnableLoadFromStorage;
			}
		}

		public static bool enablePushNotification
		{
			get
			{
				return Env.mEnablePushNotification;
			}
		}

		public static float width
		{
			get
			{
				return Env.BaseWidth;
			}
		}

		public static float height
		{
			get
			{
				return Env.BaseHeight;
			}
		}

		public static float aspect
		{
			get
			{
				return Env.BaseAspect;
			}
		}

		public static string GetStorageRootPath()
		{
			string text = UnityEngine.Application.persistentDataPath + "/.";
			return text;
		}

		public static string GetStorageResourcesDir()
		{
			return "Common/Res/";
		}

		public static string GetStorageResourcesPath()
		{
			return Env.GetStorageRootPath() + Env.GetStorageResourcesDir();
		}

		public static string MakeStorageFilePath(string filePath, bool common)
		{
			string text = Env.GetStorageRootPath();
			string str = string.Empty;
			RuntimePlatform platform = UnityEngine.Application.platform;
			if (platform != RuntimePlatform.Android)
			{
				if (platform != RuntimePlatform.IPhonePlayer)
				{
					if (platform != RuntimePlatform.WindowsPlayer)
					{
						if (platform != RuntimePlatform.OSXEditor)
						{
							if (platform != RuntimePlatform.WindowsEditor)
							{
								str = "file://";
								if (common)
								{
									text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									text += "Win/";
								}
							}
							else
							{
								str = "file://";
								if (common)
								{
									text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									text += "Win/";
								}
							}
						}
						else
						{
							str = "file://";
							if (common)
							{
								text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
							}
							else
							{
								text += "Mac/";
							}
						}
					}
					else
					{
						str = "file://";
						if (common)
						{
							text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
						}
						else
						{
							text += "Win/";
						}
					}
				}
				else
				{
					str = "file://";
					if (common)
					{
						text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
					}
					else
					{
						text += "iPhone/";
					}
				}
			}
			else
			{
				str = "file://";
				if (common)
				{
					text = text + "Common/" + Env.GetCommonLanguageFolderName() + "/";
				}
				else
				{
					text += "Android/";
				}
			}
			text = str + text + filePath;
			return text;
		}

		public static string MakeFileURL(string filePath, bool common)
		{
			return Env.MakeFileURL(filePath, common, Env.fileServerType);
		}

		public static string MakeFileURL(string filePath, bool common, bool useCdn)
		{
			return Env.MakeFileURL(filePath, common, Env.fileServerType, useCdn);
		}

		public static string MakeFileURL(string filePath, bool common, Env.FileServerType serverType)
		{
			return Env.MakeFileURL(filePath, common, serverType, true);
		}

		public static string MakeFileURL(string filePath, bool common, Env.FileServerType serverType, bool useCdn)
		{
			string text;
			bool flag = false;
			if (serverType == Env.FileServerType.PC)
			{
				flag = true;
			}
			if (flag)
			{
				string str = string.Empty;
				string text2 = string.Empty;
				RuntimePlatform platform = UnityEngine.Application.platform;
				if (platform != RuntimePlatform.Android)
				{
					if (platform != RuntimePlatform.IPhonePlayer)
					{
						if (platform != RuntimePlatform.OSXEditor)
						{
							if (platform != RuntimePlatform.WindowsPlayer)
							{
								if (platform != RuntimePlatform.WindowsWebPlayer)
								{
									str = "file://";
									if (common)
									{
										text2 = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
									}
									else
									{
										text2 = "/../../ServerData/Win/";
									}
								}
								else
								{
									if (common)
									{
										text2 = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
									}
									else
									{
										text2 = "/../../ServerData/Win/";
									}
								}
							}
							else
							{
								str = "file://";
								if (common)
								{
									text2 = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									text2 = "/../../ServerData/Win/";
								}
							}
						}
						else
						{
							str = "file://";
							if (common)
							{
								text2 = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
							}
							else
							{
								text2 = "/../../ServerData/Mac/";
							}
						}
					}
					else
					{
						str = "file://";
						if (common)
						{
							text2 = "/Raw/Common/" + Env.GetCommonLanguageFolderName() + "/";
						}
						else
						{
							text2 = "/Raw/iPhone/";
						}
					}
				}
				else
				{
					str = "jar:file://";
					if (common)
					{
						text2 = "!/assets/Common/" + Env.GetCommonLanguageFolderName() + "/";
					}
					else
					{
						text2 = "!/assets/Android/";
					}
				}
				text = string.Concat(new string[]
				{
					str,
					UnityEngine.Application.dataPath,
					text2,
					filePath
				});
			}
			else
			{
				string str2 = string.Empty;
				if (common)
				{
					str2 = "Common/" + Env.GetCommonLanguageFolderName() + "/";
				}
				else
				{
					RuntimePlatform platform = UnityEngine.Application.platform;
					if (platform != RuntimePlatform.Android)
					{
						if (platform != RuntimePlatform.IPhonePlayer)
						{
							if (platform != RuntimePlatform.OSXEditor)
							{
								if (platform != RuntimePlatform.WindowsPlayer)
								{
									if (platform != RuntimePlatform.WindowsEditor)
									{
										str2 = "Win/";
									}
									else
									{
										str2 = "Win/";
									}
								}
								else
								{
									str2 = "Win/";
								}
							}
							else
							{
								str2 = "Mac/";
							}
						}
						else
						{
							str2 = "iPhone/";
						}
					}
					else
					{
						str2 = "Android/";
					}
				}
				string str3 = string.Empty;
				text = str3 + Env.mFileServerUrlTable[(int)serverType] + str2 + filePath;
			}
			return text;
		}

		public static string ActionServerURL
		{
			get
			{
				string result = Env.mActionServerUrlTable[(int)Env.actionServerType];
				return result;
			}
		}

		public static bool IsServerTypePC()
		{
			return Env.fileServerType == Env.FileServerType.PC;
		}

		public static bool IsActionServerStaging()
		{
			return Env.actionServerType == Env.ActionServerType.STAGING;
		}

		public static bool IsFileServerRelease()
		{
			return Env.fileServerType == Env.FileServerType.RELEASE;
		}

		public static bool ForceDownloadImage
		{
			get
			{
				return Env.mForceDownloadImage;
			}
			set
			{
				Env.mForceDownloadImage = value;
			}
		}

		public static string[] GetURLSeparator()
		{
			string[] array = Env.mFileServerUrlSeparatorTable[(int)Env.fileServerType];
			if (Env.IsServerTypePC())
			{
				RuntimePlatform platform = UnityEngine.Application.platform;
				if (platform != RuntimePlatform.Android)
				{
					array = Env.mUrlSeparatorMyPCPC;
				}
				else
				{
					array = Env.mUrlSeparatorMyPCAndroid;
				}
			}
			return array;
		}

		public static bool IsUseCdnAboutBasicFile()
		{
			return true;
		}

		public static bool IsAppReviewVersion()
		{
			return false;
		}

		public static string GetCommonLanguageFolderName()
		{
			string text = "_" + global::Language.GetExtension().ToLower();
			return text;
		}

		public static bool IsNoahDebugMode
		{
			get
			{
				return Env.mActionServerType != Env.ActionServerType.RELEASE && Env.mActionServerType != Env.ActionServerType.APPLICATION;
			}
		}

		public static Env.Region region
		{
			get
			{
				return Env.mRegion;
			}
			set
			{
				Env.mRegion = value;
			}
		}

		public static Env.ActionServerType actionServerType
		{
			get
			{
				return Env.mActionServerType;
			}
			set
			{
				Env.mActionServerType = value;
			}
		}

		public static Env.FileServerType fileServerType
		{
			get
			{
				return Env.mFileServerType;
			}
			set
			{
				Env.mFileServerType = value;
			}
		}

		public static string versionName
		{
			get
			{
				return Env.mVersionName;
			}
			set
			{
				Env.mVersionName = value;
			}
		}

		public static string serverVersion
		{
			get
			{
				return Env.mServerVersion;
			}
			set
			{
				Env.mServerVersion = value;
			}
		}

		public static string lineVersion
		{
			get
			{
				return Env.mLineVersion;
			}
			set
			{
				Env.mLineVersion = value;
			}
		}

		public static string atlasTextureExportFolder
		{
			get
			{
				return Env.mAtlasTextureExportFolder;
			}
			set
			{
				Env.mAtlasTextureExportFolder = value;
			}
		}

		public enum ActionServerType
		{
			LOCAL,
			PC,
			DEVELOP,
			STAGING,
			RELEASE,
			APPLICATION
		}

		public enum FileServerType
		{
			PC,
			TEST,
			DEVELOP,
			STAGING,
			RELEASE,
			APPLICATION
		}

		public enum Region
		{
			JAPAN,
			WORLDWIDE
		}
	}
}
