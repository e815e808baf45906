/*
 * Holds the environment settings as static state for the whole process: the action and file server
 * types in use, region, version strings and flags, and a fixed 960 by 640 design resolution. The
 * server type enums index parallel tables of base URLs and separators, so ActionServerURL,
 * MakeFileURL and GetURLSeparator all read whatever type is current. MakeFileURL and
 * MakeStorageFilePath append either a per-platform folder or, for common data, a language folder
 * from GetCommonLanguageFolderName. Setting the file server type to PC switches MakeFileURL to
 * files under the application's data path.
 */
using UnityEngine;

namespace Belletra
{
	public class Env
	{
		public const long BuildTime = 1460531895L;

		private const float BaseWidth = 960f;

		private const float BaseHeight = 640f;

		private const float BaseAspect = 1.5f;

		/// <summary>
		/// Defaults to JAPAN, the enum's zero value, until region is assigned.
		/// </summary>
		private static Env.Region mRegion;

		public static bool mEnableLoadFromStorage = false;

		public static bool IsScShot = false;

		public static bool mEnablePushNotification = true;

		/// <summary>
		/// Indexed by (int)ActionServerType, so its six entries must stay in the enum's order.
		/// </summary>
		private static string[] mActionServerUrlTable = new string[]
		{
			"http://192.168.210.212/sdl/",
			"http://localhost/sdl/",
			"http://dev.game-api.example/sdn/",
			"http://stg.game-api.example/sdn/",
			"http://common.game-api.example/sdn/",
			"http://qa.game-api.example/sdn/"
		};

		/// <summary>
		/// Indexed by (int)FileServerType; MakeFileURL reads it only for non-PC types, where entry
		/// N is the base that the folder and file path are appended to.
		/// </summary>
		private static string[] mFileServerUrlTable = new string[]
		{
			"/../../ServerData/",
			"http://192.168.210.212/client/app/client_data_test/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_dev/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_stg/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_pro/",
			"http://dl.game-cdn.example/sonicdashn/app/client_data_app/"
		};

		/// <summary>
		/// Row N holds the trailing folder of entry N of mFileServerUrlTable, in the same
		/// FileServerType order; for PC, GetURLSeparator replaces the row with a platform-specific
		/// one.
		/// </summary>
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

		/// <summary>
		/// Separators used when the file server type is PC; the Android one matches the folder
		/// prefix MakeFileURL uses inside the package archive.
		/// </summary>
		private static string[] mUrlSeparatorMyPCPC = new string[]
		{
			"/StreamingAssets/"
		};

		private static string[] mUrlSeparatorMyPCAndroid = new string[]
		{
			"!/assets/"
		};

		/// <summary>
		/// Both server types default to RELEASE, so ActionServerURL, MakeFileURL and
		/// IsNoahDebugMode use the release settings until reassigned.
		/// </summary>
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

		/// <summary>
		/// Design resolution: 960 / 640 = 1.5, the value aspect returns.
		/// </summary>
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

		/// <summary>
		/// The trailing "/." makes the next segment a dot-prefixed folder, so the resources path
		/// ends in "/.Common/Res/".
		/// </summary>
		public static string GetStorageRootPath()
		{
			return UnityEngine.Application.persistentDataPath + "/.";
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
			string path = Env.GetStorageRootPath();
			string scheme = string.Empty;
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
								scheme = "file://";
								if (common)
								{
									path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									path += "Win/";
								}
							}
							else
							{
								scheme = "file://";
								if (common)
								{
									path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									path += "Win/";
								}
							}
						}
						else
						{
							scheme = "file://";
							if (common)
							{
								path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
							}
							else
							{
								path += "Mac/";
							}
						}
					}
					else
					{
						scheme = "file://";
						if (common)
						{
							path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
						}
						else
						{
							path += "Win/";
						}
					}
				}
				else
				{
					scheme = "file://";
					if (common)
					{
						path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
					}
					else
					{
						path += "iPhone/";
					}
				}
			}
			else
			{
				scheme = "file://";
				if (common)
				{
					path = path + "Common/" + Env.GetCommonLanguageFolderName() + "/";
				}
				else
				{
					path += "Android/";
				}
			}
			return scheme + path + filePath;
		}

		/// <summary>
		/// The overloads chain down to the four-argument form, filling in the current
		/// fileServerType and useCdn true where omitted.
		/// </summary>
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
			string url;
			// The PC type reads files bundled with the app instead of a server: the URL is the
			// scheme, then Application.dataPath, then a relative folder and the file path.
			if (serverType == Env.FileServerType.PC)
			{
				string scheme = string.Empty;
				string folder = string.Empty;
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
									scheme = "file://";
									if (common)
									{
										folder = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
									}
									else
									{
										folder = "/../../ServerData/Win/";
									}
								}
								else
								{
									// This WindowsWebPlayer branch is the only one that leaves the
									// scheme empty, so its URL starts with the data path itself.
									if (common)
									{
										folder = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
									}
									else
									{
										folder = "/../../ServerData/Win/";
									}
								}
							}
							else
							{
								scheme = "file://";
								if (common)
								{
									folder = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
								}
								else
								{
									folder = "/../../ServerData/Win/";
								}
							}
						}
						else
						{
							scheme = "file://";
							if (common)
							{
								folder = "/../../ServerData/Common/" + Env.GetCommonLanguageFolderName() + "/";
							}
							else
							{
								folder = "/../../ServerData/Mac/";
							}
						}
					}
					else
					{
						scheme = "file://";
						if (common)
						{
							folder = "/Raw/Common/" + Env.GetCommonLanguageFolderName() + "/";
						}
						else
						{
							folder = "/Raw/iPhone/";
						}
					}
				}
				else
				{
					scheme = "jar:file://";
					if (common)
					{
						folder = "!/assets/Common/" + Env.GetCommonLanguageFolderName() + "/";
					}
					else
					{
						folder = "!/assets/Android/";
					}
				}
				url = scheme + UnityEngine.Application.dataPath + folder + filePath;
			}
			else
			{
				// For server types, common files use the language folder on every platform, and
				// other files use the same platform folders as MakeStorageFilePath. RELEASE on
				// Android, for example, gives the RELEASE table entry + "Android/" + filePath.
				string folder = string.Empty;
				if (common)
				{
					folder = "Common/" + Env.GetCommonLanguageFolderName() + "/";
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
										folder = "Win/";
									}
									else
									{
										folder = "Win/";
									}
								}
								else
								{
									folder = "Win/";
								}
							}
							else
							{
								folder = "Mac/";
							}
						}
						else
						{
							folder = "iPhone/";
						}
					}
					else
					{
						folder = "Android/";
					}
				}
				url = Env.mFileServerUrlTable[(int)serverType] + folder + filePath;
			}
			return url;
		}

		/// <summary>
		/// Looked up on every access, so a change of actionServerType takes effect at once.
		/// </summary>
		public static string ActionServerURL
		{
			get
			{
				return Env.mActionServerUrlTable[(int)Env.actionServerType];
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

		/// <summary>
		/// Returns the separator row for the current file server type; for PC, the row is replaced
		/// by the bundled-assets separator of the running platform.
		/// </summary>
		public static string[] GetURLSeparator()
		{
			string[] separators = Env.mFileServerUrlSeparatorTable[(int)Env.fileServerType];
			if (Env.IsServerTypePC())
			{
				RuntimePlatform platform = UnityEngine.Application.platform;
				if (platform != RuntimePlatform.Android)
				{
					separators = Env.mUrlSeparatorMyPCPC;
				}
				else
				{
					separators = Env.mUrlSeparatorMyPCAndroid;
				}
			}
			return separators;
		}

		public static bool IsUseCdnAboutBasicFile()
		{
			return true;
		}

		public static bool IsAppReviewVersion()
		{
			return false;
		}

		/// <summary>
		/// Prefixes an underscore to the lowercased language extension, so an extension of EN gives
		/// _en; both path builders use it as the language folder.
		/// </summary>
		public static string GetCommonLanguageFolderName()
		{
			return "_" + global::Language.GetExtension().ToLower();
		}

		/// <summary>
		/// True for LOCAL, PC, DEVELOP and STAGING; false only for RELEASE and APPLICATION.
		/// </summary>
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

		/// <summary>
		/// Order must match mActionServerUrlTable, which is indexed by these values.
		/// </summary>
		public enum ActionServerType
		{
			LOCAL,
			PC,
			DEVELOP,
			STAGING,
			RELEASE,
			APPLICATION
		}

		/// <summary>
		/// Order must match mFileServerUrlTable and mFileServerUrlSeparatorTable, both indexed by
		/// these values.
		/// </summary>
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
