/*
 * Tracks a version pair for one file. The current version is stored in PlayerPrefs under
 * "FILE_VER_" plus the file name, and a newer version comes in from outside through SetNewVersion.
 * IsUpdate compares the two. UpdateCurrentVersion and ResetCurrentVersion write the current value
 * back and save the prefs immediately.
 */
using UnityEngine;

namespace Belletra
{
#region クラス
    public class FileVersionInfo
    {

        //---------------------------------
        // public 関数
        //---------------------------------
        // 行列情報毎コンストラクタ
        public FileVersionInfo( string filename, int version )
        {
            mName = filename;
            mPrefKey = "FILE_VER_"+mName;
            // Both versions start from the saved value, or from the given version when nothing is
            // saved, so a fresh record never reports an update.
            mNewVersion = mCurrentVersion = PlayerPrefs.GetInt( mPrefKey, version );
        }

        //---------------------------------
        // public プロパティ
        //---------------------------------

        public string name
        {
            get
            {
                return mName;
            }
        }
    
        public string serverName
        {
            get
            {
                return mServerName;
            }
        }
    
        public int newVersion
        {
            get
            {
                return mNewVersion;
            }
        }
    
        public int currentVersion
        {
            get
            {
                return mCurrentVersion;
            }
        }
    
        public string prefKey
        {
            get
            {
                return mPrefKey;
            }
        }
    
        public bool IsUpdate()
        {
            // The check is strictly greater, so a lower server version, such as 2 against a stored
            // 4, never triggers an update.
            if ( mNewVersion > mCurrentVersion ) {
                return true;
            }
            return false;
        }
    
        // 現バージョンを更新バージョンに置き換え
        public void UpdateCurrentVersion()
        {
            mCurrentVersion = mNewVersion;
            PlayerPrefs.SetInt( mPrefKey, mCurrentVersion );
            PlayerPrefs.Save();
        }
    
        public void SetNewVersion( int version, string serverName )
        {
            mNewVersion = version;
            mServerName = serverName;
        }
    
        public void ResetCurrentVersion()
        {
            // With the current version set to 0, any new version above 0 reports an update at the
            // next check.
            mCurrentVersion = 0;
            PlayerPrefs.SetInt( mPrefKey, mCurrentVersion );
            PlayerPrefs.Save();
        }
    
        //---------------------------------
        // private フィールド
        //---------------------------------
        string	mName;
        string	mServerName;
        int 	mCurrentVersion;
        int 	mNewVersion;
        string mPrefKey;
    }
#endregion
}
