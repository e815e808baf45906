using UnityEngine;
using System.Collections;
using System;
using IntSystem;

/// <summary>
/// Cycles the background through four times of day, swapping sky, scenery and coral textures and
/// recolouring the horizon, water, beach and sun.
/// </summary>
public class BGTimeManager : MonoBehaviour {

	/// <summary>
	/// Each colour array in the inspector needs at least this many entries, because they are all
	/// indexed by the current time of day (0 to 3).
	/// </summary>
	private const int PATTERN_COUNT = 4;

	[SerializeField] private Material m_skydomeMat;						// スカイドームマテリアル
	[SerializeField] private Material m_horizonMat;						// 水平線マテリアル
	[SerializeField] private Color[]  m_horizonCols;					// 水平線カラー配列
	[SerializeField] private Material m_scenicsMat;						// 風景グラデーションマテリアル
	[SerializeField] private Color[]  m_scenicsCols;					// 風景グラデーションカラー配列
	[SerializeField] private Color[]  m_surfaceCols;					// 水面カラー配列
	[SerializeField] private Material m_coralMat;						// サンゴマテリアル
	[SerializeField] private Color[]  m_coralCols;						// サンゴカラー配列

	[SerializeField] private Light	  m_sunLight;						// 太陽
	[SerializeField] private Color[]  m_sunCols;						// 太陽カラー配列(太陽がメインカメラにフレアぽくなるのを防ぐため)

	[SerializeField] private int	  m_waitTime;						// 空のプランクトン点滅回数

	private int m_waitCount;											// 空のプランクトン点滅回数のカウント
	public static BGTimeManager m_instance = null;
	private int m_timeOfDay;											// 時間帯(0 朝 / 1 昼 / 2 夕方 / 3 夜)
	
	private Texture m_nextSkydomeTex;									// 次回スカイドームのテクスチャ
	private Texture m_nextScenicsTex;									// 次回風景グラデーションのテクスチャ
	private Texture m_nextCoralTex;										// 次回サンゴのテクスチャ

	
	public static int CurrentTime
	{
		get {
			// Throws if no BGTimeManager has run Start yet, because the instance is still null.
			return m_instance.m_timeOfDay;
		}
	}
	
	/// <summary>
	/// 初期化関数
	/// </summary>
	void Start () {
		m_instance = this;
		EventDispatch.RegisterInterest("OnSpringStart", this);
		EventDispatch.RegisterInterest("TrackMergeEnd", this);
		EventDispatch.RegisterInterest("OnGameReset", this);
		EventDispatch.RegisterInterest("OnLoadFadeOutEnd", this);
		// Starts at morning, which matches the textures LoadDefaultTexture loads just below.
		m_instance.m_timeOfDay = 0;
		m_waitCount = 0;

		// 一応デフォルトテキスチャをロード
		LoadDefaultTexture();
		// Shows them now, so the textures loaded in advance are those of the next time of day.
		UpdateTex();
	}

	/// <summary>
	/// BGTimeManagerをリセットします
	/// Self Branch用
	/// </summary>
	public void Reset()
	{
		m_timeOfDay = 0;
		m_waitCount = 0;
		LoadDefaultTexture();
		UpdateTex();
	}
	
	/// <summary>
	/// ゲームのリセットが来た時の関数
	/// </summary>
	void Event_OnGameReset()
	{
		// reset
		Reset();
	}
	
	/// <summary>
	/// ロードの終了が来た時の関数
	/// </summary>
	void Event_OnLoadFadeOutEnd()
	{
		// reset
		Reset();
	}

	/// <summary>
	/// スプリング開始
	/// </summary>
	/// <param name="springType">Spring type.</param>
	void Event_OnSpringStart(SpringTV.Type springType)
	{		
		// use time of day //

		m_waitCount += 1;
		
		// The time of day moves on only after m_waitTime spring starts; a value of 0 or 1 moves it
		// on at every spring.
		if ( m_waitTime <= m_waitCount ) {
			
			m_waitCount = 0;
			// Wraps round: night (3) goes back to morning (0).
			m_timeOfDay = (m_timeOfDay + 1) % PATTERN_COUNT;
			UpdateTex();
		}
	}
	
	/// <summary>
	/// トラックマージが終わった時の関数
	/// </summary>
	void Event_TrackMergeEnd()
	{		
		// Throws if no object named "Pieces" exists when the track merge ends.
		GameObject parent = GameObject.Find("Pieces");
		Renderer[] renderers = parent.GetComponentsInChildren<Renderer>();
		foreach( Renderer r in renderers ) {

			// Works on the shared materials, so the colour change reaches every renderer that uses
			// them.
			Material[] mats = r.sharedMaterials;
			
			for( int i=0; i<mats.Length; ++i ) {

				if ( mats[i] == null ) {

					continue;
				}

				// 水面
				if ( mats[i].name.Contains("water_underside") ) {
					
					mats[i].SetColor("_MainColor", m_surfaceCols[m_timeOfDay]);
				}

			
				// ビーチ
				if ( mats[i].name.Contains( "ssh_beach_combined_01_d_ref") ) {
					
					mats[i].SetColor("_Color1", m_surfaceCols[m_timeOfDay]);
				}
			}
		}
	}

	/// <summary>
	/// テクスチャとカラーの更新
	/// </summary>
	void UpdateTex()
	{
		// スカイドーム
		if ( m_skydomeMat != null ) {
			
			// The old texture is unloaded before it is replaced, so only one time-of-day texture
			// per material stays loaded.
			Resources.UnloadAsset( m_skydomeMat.GetTexture("_MainTex") );
			// Uses the texture loaded in advance for the time of day just reached; the next one is
			// loaded at the end of this method.
			m_skydomeMat.SetTexture( "_MainTex", m_nextSkydomeTex );
		}

		// 風景
		if ( m_scenicsMat != null ) {
			
			Resources.UnloadAsset( m_scenicsMat.GetTexture("_MainTex") );
			
			m_scenicsMat.SetTexture( "_MainTex", m_nextScenicsTex );
			m_scenicsMat.SetColor( "_Color" , m_scenicsCols[m_timeOfDay] );
		}

		// サンゴ
		if ( m_coralMat != null ) {
			
			Resources.UnloadAsset( m_coralMat.GetTexture("_MainTex") );
			
			m_coralMat.SetTexture( "_MainTex", m_nextCoralTex );
			m_coralMat.SetColor( "_Color" , m_coralCols[m_timeOfDay] );
		}
		
		// リーフのマテリアルを更新する
		if (BuildReef.m_instance != null)
			BuildReef.m_instance.UpdateMaterial();

		// 水平線
		if ( m_horizonMat != null ) {
			
			m_horizonMat.SetColor( "_Color" , m_horizonCols[m_timeOfDay] );
		}

		// 太陽
		if ( m_sunLight != null ) {

			m_sunLight.color = m_sunCols[m_timeOfDay];
		}

		// 次回のテクスチャをコルーチンでロードしておく
		StartCoroutine( LoadNextTexture() );
	}
	
	/// <summary>
	/// デフォルトテクスチャのロード
	/// </summary>
	void LoadDefaultTexture()
	{
		// 先に朝のテキスチャをよんでおく
		m_nextSkydomeTex 	= Resources.Load( "BGTex/ssh_skydome_01" , typeof( Texture ) ) as Texture;
		m_nextScenicsTex 	= Resources.Load( "BGTex/ssh_distant_scenics_01" , typeof( Texture ) ) as Texture;
		m_nextCoralTex 	    = Resources.Load( "BGTex/ssh_coral_01" , typeof( Texture ) ) as Texture;
	}
	
	/// <summary>
	/// 次回テクスチャのロード
	/// </summary>
	IEnumerator LoadNextTexture()
	{
		// Resource names are numbered 01 to 04. For example, with m_timeOfDay 3 the next time of
		// day is (3+1)%4 = 0, so "+1" and "d2" give "ssh_skydome_01".
		m_nextSkydomeTex 	= Resources.Load( "BGTex/ssh_skydome_" +		((m_timeOfDay + 1) % PATTERN_COUNT + 1).ToString( "d2" ) , typeof( Texture ) ) as Texture;
		m_nextScenicsTex 	= Resources.Load( "BGTex/ssh_distant_scenics_" +((m_timeOfDay + 1) % PATTERN_COUNT + 1).ToString( "d2" ) , typeof( Texture ) ) as Texture;
		m_nextCoralTex 		= Resources.Load( "BGTex/ssh_coral_" +			((m_timeOfDay + 1) % PATTERN_COUNT + 1).ToString( "d2" ) , typeof( Texture ) ) as Texture;

		// Resources.Load blocks, so all the loading happens before this yield; the coroutine only
		// puts off the end by one frame.
		yield return null;
	}
}
