/*
 * Holds a lazily created singleton that maps file keys to FileVersionInfo records. The constructor
 * registers each listed data file at version 0, so each record starts from its saved PlayerPrefs
 * value. Instance stays null until Create is called.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Belletra
{
#region クラス
    public class FileVersionManager
	{
		//---------------------------------
		// public 関数
		//---------------------------------
		// 行列情報毎コンストラクタ
		public FileVersionManager()
		{
			mDic = new Dictionary<string, FileVersionInfo>();
			Set( Constants.FILE_DATABASE	  , 0 );
			Set( Constants.FILE_MESSAGE		  , 0 );
			Set( Constants.FILE_UPDATE_LIST	  , 0 );
			Set( Constants.FILE_INSTALL_BASIC , 0 );
			Set( Constants.FILE_INSTALL_UPDATE, 0 );
			Set( Constants.FILE_APP_PARAM	  , 0 );
			Set( Constants.FILE_NGWORD		  , 0 );
        }

		//---------------------------------
		// public プロパティ
		//---------------------------------
		private static FileVersionManager mInstance;
		public static FileVersionManager Instance
		{
			get{
			return mInstance;
			}
		}
		public static void Create()
		{
			if ( mInstance == null ) {
				mInstance = new FileVersionManager();
			}
		}
		public void Set( string key, int version )
		{
			FileVersionInfo info = null;
			// For an existing key only the new version changes and the server name is cleared. A
			// new key gets a record that reads its saved version, using the given version as the
			// default.
			if ( mDic.TryGetValue( key, out info ) ) {
				info.SetNewVersion( version, string.Empty );
			} else {
				mDic.Add( key, new FileVersionInfo( key, version ) );
			}
		}
		public FileVersionInfo GetInfo( string key )
		{
			FileVersionInfo info = null;
			if ( mDic.TryGetValue( key, out info ) ) {
				return info;
			}
			// Unknown keys return null rather than throwing.
			return null;
		}

		//---------------------------------
		// public 関数
		//---------------------------------
		public void ResetAllVersion()
		{
			foreach ( FileVersionInfo info in mDic.Values ) {
				info.ResetCurrentVersion();
			}
		}

		//---------------------------------
		// private フィールド
		//---------------------------------
		private Dictionary<string, FileVersionInfo> mDic;
	}
#endregion
}
