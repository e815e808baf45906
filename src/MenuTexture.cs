/*
 * Shows a texture, loaded by id through DLCManager's reference-counted loading, on an NGUI
 * texture, and loads a default id each time the object is enabled. A successful load swaps in the
 * texture and then releases the id held before. Releasing happens only when m_cacheClear is set.
 */
using UnityEngine;

public class MenuTexture : MonoBehaviour {

	[SerializeField]
	int m_defaultId = -1;

	[SerializeField]
	UITexture m_texture = null;

	[SerializeField]
	bool m_cacheClear = false;

	/// <summary>
	/// Id currently held; 0 means none, and ids of 0 or less are never released.
	/// </summary>
	int m_textureId = 0;

	public void SetLoadTexture(int id) {
		Belletra.DLCManager.LoadWithRefCnt(id, (Belletra.AssetBundleResult result)=>{
			Texture texture = result.Texture;
			this.SetTexture(texture);
			// The id held until now is released, as on disable, before the new one takes its place.
			this.UnloadTexture();
			m_textureId = id;
		}, (Belletra.AssetBundleResult result)=>{
			});
	}

	public void UnloadTexture() {
		//開放時にクリアする設定になっているもののみ解放する
		if(m_cacheClear && m_textureId > 0) {
			Belletra.DLCManager.UnloadWithRefCnt(m_textureId);
			m_textureId = 0;
		}
	}

	/// <summary>
	/// A null texture hides the widget and leaves its old texture assigned.
	/// </summary>
	public void SetTexture(Texture tex) {
		if(m_texture != null) {
			if(tex != null) {
				m_texture.mainTexture = tex;
				m_texture.enabled = true;
			}else{
				m_texture.enabled = false;
			}
		}
	}
	
	virtual protected void OnEnable() {
		if(m_texture == null) {
			m_texture = this.GetComponent<UITexture>();
		}
		// Ids of 0 or less mean no default texture is loaded.
		if(m_defaultId > 0) {
			this.SetLoadTexture(m_defaultId);
		}
	}

	virtual protected void OnDisable() {
		UnloadTexture();
	}
}
