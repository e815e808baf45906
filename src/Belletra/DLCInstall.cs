/*
 * Steps through a fixed list of DLC entries one at a time inside a coroutine. Each entry is handed
 * to DLCManager.Instance.Load, and the coroutine yields frame by frame until the success callback
 * clears m_isLoading. The key that Load returned is then passed to UnloadWithCancel before the
 * next entry starts. The list and the loading flag are the only state, so loads never overlap
 * within one Execute run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Belletra;

namespace Belletra
{
public class DLCInstall : MonoBehaviour
{
    /// <summary>
    /// Describes one list entry: an m_id of -1 selects the type-and-name form of Load, and an id of
    /// zero or more selects the id form.
    /// </summary>
    private class InstallData
    {
        public int m_id;
        public DLCManager.Type m_type;
        public string m_name;

        public InstallData(int id)
        {
            this.m_id = id;
        }

        public InstallData(DLCManager.Type type, string name)
        {
            this.m_id = -1;
            this.m_name = name;
            this.m_type = type;
        }
    }

    /// <summary>
    /// Entries are processed in array order. Every entry here uses the type-and-name constructor,
    /// so each one goes through the name-based Load.
    /// </summary>
    private static InstallData[] s_installList = new InstallData[]
		{
			    new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Track/SeasideHill/Grass"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Track/SeasideHill/Temple"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Track/SeasideHill/Beach"),

                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Obstacles/SeasideHill/Grass"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Obstacles/SeasideHill/Temple"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE, "/Obstacles/SeasideHill/Beach"),

                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_grass_01_d"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_temple_01_d"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_beach_01_d_01"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_beach_01_d_02"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_beach_01_d_03"),
                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX, "ssh_beach_01_d_04"),

                new InstallData(DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA, "Eggman_0")
		};

    public IEnumerator Execute()
    {
        int i;
        for (i = 0; i < s_installList.Length; i++)
        {
            InstallData data = s_installList[i];

            string key = null;
            // Set before Load, so a success callback that fires during Load itself is not
            // overwritten afterwards.
            m_isLoading = true;
            if (data.m_id < 0)
            {
                key = DLCManager.Instance.Load(data.m_type, data.m_name, new DidDownloadSuccess(this.DidDownloadSuccess), new DidDownloadFailure(this.DidDownloadFailure));
            }
            else
            {
                key = DLCManager.Instance.Load(data.m_id, new DidDownloadSuccess(this.DidDownloadSuccess), new DidDownloadFailure(this.DidDownloadFailure));
            }
            // Yields one frame at a time, and only DidDownloadSuccess clears the flag.
            while (m_isLoading)
            {
                yield return null;
            }
            DLCManager.Instance.UnloadWithCancel(key);
        }
    }

    /// <summary>
    /// Shared between Execute and the success callback, and true while the current entry is
    /// loading.
    /// </summary>
    private bool m_isLoading;
    private void DidDownloadSuccess(AssetBundleResult result)
    {
        m_isLoading = false;
    }

    private void DidDownloadFailure(AssetBundleResult result)
    {
        // エラー
    }

}
}
