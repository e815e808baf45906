/*
 * Runs one update step for each downloadable data set: the database, the common messages, the
 * update list and the app parameters. A caller calls Begin once. Begin compares the stored file
 * version with the newest known one and starts a reload if the version is newer or an update is
 * forced; the caller then polls Update until it returns true. In DoBegin each subclass starts its
 * loader. In DoUpdate it retries once with the default file when the server load fails, waits for
 * the loader to finish and copies the loader's failure flag into isFailed. Update saves the new
 * version only when isFailed is false.
 */
using UnityEngine;

namespace Belletra
{
    // アップデートのベースクラス
    public abstract class FileUpdateInfoBase
    {
        // 失敗フラグ
        public bool isFailed
        {
            // 参照と設定
            get;
            // Subclasses set this at the end of DoUpdate, and Update reads it to decide whether to
            // save the version.
            protected set;
        }
        // ファイルバージョン管理
        private FileVersionInfo mVersionInfo;
        public FileVersionInfo versionInfo
        {
            get { return mVersionInfo; }
            protected set { mVersionInfo = value; }
        }

        // コンストラクタ
        public FileUpdateInfoBase(string key)
        {
            // GetInfo returns null for an unregistered key, and Begin needs a record here or from
            // SetupVersionInfo.
            mVersionInfo = FileVersionManager.Instance.GetInfo(key);
        }
        // コンストラクタ
        public FileUpdateInfoBase()
        {
            // Used by subclasses that fill versionInfo later in SetupVersionInfo, which runs at
            // the start of Begin.
            mVersionInfo = null;
        }
        // アップデート処理の開始処理
        public bool Begin(bool forceUpdate)
        {
            // 失敗フラグの初期化
            isFailed = false;
            // バージョン情報のセットアップ
            SetupVersionInfo();
            // バージョンチェック
            if (mVersionInfo.IsUpdate() == true) {
                // Reached when the new version is higher, after SetupVersionInfo has run. For
                // example, stored 3 and server 5 starts a reload, while 5 and 5 starts one only
                // when forced.
                DoBegin();
                return true;
            } else {
                // アップデートしない
                if (IsForceUpdate() == true || forceUpdate == true) {
                    // 強制アップデートの場合、
                    // リストからファイル読み込みできなかった場合はダウンロード(初回)
                    DoBegin();
                    return true;
                }
            }
            // False means nothing was started, so Update should not be polled.
            return false;
        }
        // アップデート処理
        public bool Update()
        {
            // DoUpdate returns false while the loader is still busy. A finished step returns true
            // even when loading failed.
            if (DoUpdate() == true) {
                // A failed file keeps its old version, so that the next load fetches it again.
                if (isFailed == false) {
                    mVersionInfo.UpdateCurrentVersion();
                }
                return true;
            }
            return false;
        }
        // アップデート処理の開始処理の派生クラス実装
        public abstract void DoBegin();
        // アップデート処理の派生クラス実装
        public abstract bool DoUpdate();
        // 強制アップデート処理の派生クラス実装
        // CSV等手動でDLする場合はこっちでtrue返すようにする
        protected virtual bool IsForceUpdate()
        {
            return false;
        }
        // バージョン情報設定の派生クラス実装
        protected virtual void SetupVersionInfo()
        {
        }
    }

    // データベースクラス
    sealed class FileUpdateInfo_Database : FileUpdateInfoBase
    {
        /// <summary>
        /// Makes sure the default file is requested at most once per Begin.
        /// </summary>
        private bool m_isLoadDefault;
        // コンストラクタ
        public FileUpdateInfo_Database() : base(Constants.FILE_DATABASE) { }
        // アップデート処理の派生クラス実装
        public override void DoBegin()
        {
            // 初期化
            m_isLoadDefault = false;
            // データベース再読込
            DbManager.Instance.ReDownload();
        }
        // アップデート処理の派生クラス実装
        public override bool DoUpdate()
        {
            // The first failure switches to the default download, and a later failure is not
            // retried again.
            if (DbManager.Instance.IsFailed && m_isLoadDefault == false) {
                m_isLoadDefault = true;
                DbManager.Instance.DefaultDownload();
            }
            if (DbManager.Instance.IsLoaded == false) {
                return false;
            }

            // DB更新完了
            isFailed = DbManager.Instance.IsFailed;
            return true;
        }
    }

    // 共通メッセージクラス
    sealed class FileUpdateInfo_MessageCommon : FileUpdateInfoBase
    {
        private bool m_isLoadDefault;
        private LanguageStrings mLanguageStrings;
        // コンストラクタ
        public FileUpdateInfo_MessageCommon() : base(Constants.FILE_MESSAGE) { }
        // アップデート処理の開始処理の派生クラス実装
        public override void DoBegin()
        {
            // The LanguageStrings component is found once on the "Global State" object and kept
            // for later passes.
            if (null == mLanguageStrings) {
                // 言語情報
                var eoGlobal = GameObject.Find("Global State");
                mLanguageStrings = eoGlobal.GetComponent<LanguageStrings>();
            }
            // 初期化
            m_isLoadDefault = false;
            // メッセージ再読込
            mLanguageStrings.ReloadStringFileFromServer();
        }
        // アップデート処理の派生クラス実装
        public override bool DoUpdate()
        {
            // Without a cached component DoBegin has not run, so the step reports itself finished
            // at once.
            if (null == mLanguageStrings) {
                return true;
            }

            if (mLanguageStrings.IsFailed && m_isLoadDefault == false) {
                m_isLoadDefault = true;
                // 失敗したのでデフォルトを
                mLanguageStrings.ReloadStringDefaultFileFromServer();
            }
            if (mLanguageStrings.IsLoaded == false) {
                return false;
            }

            // Read only after loading ends, so the flag reflects the loader's state after any
            // fallback.
            isFailed = mLanguageStrings.IsFailed;
            return true;
        }
    }

    // リストクラス
    sealed class FileUpdateInfo_UpdateList : FileUpdateInfoBase
    {
        private bool m_isLoadDefault;
        // コンストラクタ
        public FileUpdateInfo_UpdateList() : base(Constants.FILE_UPDATE_LIST) { }
        // 強制アップデート処理の派生クラス実装
        // リストからファイル読み込みできなかった場合はダウンロード(初回)
        protected override bool IsForceUpdate()
        {
            // True when the cached update list has no entries, which forces a first download even
            // when the versions match.
            CsvFileUpdate csvFileUpdate = CsvManager.Instance.GetFileUpdate();
            return csvFileUpdate.isEmpty;
        }
        // アップデート処理の開始処理の派生クラス実装
        public override void DoBegin()
        {
            // 初期化
            m_isLoadDefault = false;
            // リスト再読込
            CsvManager.Instance.LoadFileUpdate();
        }
        // アップデート処理の派生クラス実装
        public override bool DoUpdate()
        {
            CsvFileUpdate csvFileUpdate = CsvManager.Instance.GetFileUpdate();
            if (csvFileUpdate.isFailed && m_isLoadDefault == false) {
                // 失敗したのでデフォルトを
                m_isLoadDefault = true;
                csvFileUpdate.LoadDefault();
            }
            if (csvFileUpdate.IsLoaded == false) {
                return false;
            }
            // リスト更新完了
            isFailed = csvFileUpdate.isFailed;
            return true;
        }
    }

    // アプリパラメータクラス
    sealed class FileUpdateInfo_AppParam : FileUpdateInfoBase
    {
        private bool m_isLoadDefault;
        // コンストラクタ
        public FileUpdateInfo_AppParam() : base() { }

        // 強制アップデート処理の派生クラス実装
        // リストからファイル読み込みできなかった場合はダウンロード(初回)
        protected override bool IsForceUpdate()
        {
            CsvAppParam csvAppParam = CsvManager.Instance.GetAppParam();
            return csvAppParam.isEmpty;
        }
        // アップデート処理の開始処理の派生クラス実装
        public override void DoBegin()
        {
            // 初期化
            m_isLoadDefault = false;
            // アプリパラメータ再読込
            CsvAppParam csvAppParam = CsvManager.Instance.GetAppParam();
            csvAppParam.Load();
        }
        // アップデート処理の派生クラス実装
        public override bool DoUpdate()
        {
            CsvAppParam csvAppParam = CsvManager.Instance.GetAppParam();
            if (csvAppParam.isFailed && m_isLoadDefault == false) {
                // 失敗したのでデフォルトを
                m_isLoadDefault = true;
                csvAppParam.LoadDefault();
            }
            if (csvAppParam.IsLoaded == false) {
                return false;
            }
            // リスト更新完了
            isFailed = csvAppParam.isFailed;
            return true;
        }
        // バージョン情報設定の派生クラス実装
        protected override void SetupVersionInfo()
        {
            // The constructor passes no key, so the record is looked up here on each Begin from
            // the FileVersionManager instance that exists at that time.
            this.versionInfo = FileVersionManager.Instance.GetInfo(Constants.FILE_APP_PARAM);
        }
    }
}
