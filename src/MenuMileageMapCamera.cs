/*
 * Keeps the camera at its starting position and scrolls the maps instead. Each frame, any x
 * movement of the camera since the last frame is added to an accumulated scroll, the camera is put
 * back, and each map is placed at its starting x minus that scroll. Example: a camera pushed 12
 * units right leaves the maps 12 units left of their start.
 */
using UnityEngine;
using System;

/// <summary>
/// マップにてカメラ制御するクラス
/// </summary>
public class MenuMileageMapCamera : MonoBehaviour
{
	private const int SCROLL_MAP_NUM = 2;

	/// <summary>
	/// Set in Start, so Instance is null before then.
	/// </summary>
	private static MenuMileageMapCamera s_instance = null;

	public static MenuMileageMapCamera Instance { get { return s_instance ; } }

	[SerializeField] private MenuMileageMap[] m_mapObject = new MenuMileageMap[SCROLL_MAP_NUM];

	private Vector3[] m_mapObjectBasePos;

	private int m_currentIndex;
	private int m_cacheIndex = 1;

	private Vector3 m_cameraBasePos = Vector3.zero;
	private Vector3 m_scrollPos = Vector3.zero;				// スクロールを積算させる変数

	private Camera m_camera;
	private int m_scrollPageNum;

	public int ScrollPageNum
	{
		set{ m_scrollPageNum = value; }
		get{ return m_scrollPageNum; }
	}

	public MenuMileageMap CurrentMap
	{
		get
		{
			return m_mapObject[m_currentIndex];
		}
	}

	/// <summary>
	/// Null while both indices point at the same map; with the defaults 0 and 1 it is the second
	/// map.
	/// </summary>
	public MenuMileageMap NextMap
	{
		get
		{
			if(m_cacheIndex == m_currentIndex)
			{
				return null;
			}

			return m_mapObject[m_cacheIndex];
		}
	}

	public Action ScrollNextEvent
	{
		set
		{

		}
	}

	public Action ScrollPrevEvent
	{
		set
		{

		}
	}

	// 今のカメラのポジションを取得
	public Vector3 NowCameraPos
	{
		set{ transform.localPosition = value; }
		get{ return transform.localPosition; }
	}

	// ========================================================================

	private void Start()
	{
		s_instance = this;

		m_mapObjectBasePos = new Vector3[m_mapObject.Length];

		for(int k = 0; k < m_mapObject.Length; k++)
		{
			m_mapObjectBasePos[k] = m_mapObject[k].gameObject.transform.localPosition;
		}

		m_camera = base.GetComponent<Camera>();

		m_cameraBasePos = NowCameraPos;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Update()
	{
		m_scrollPos.x += NowCameraPos.x - m_cameraBasePos.x;	// 積算を行う
		NowCameraPos = m_cameraBasePos;							// 初期位置に再配置する

		// カメラ反映
		for(int k = 0; k < m_mapObject.Length; k++)
		{
			Transform parent = m_mapObject[k].gameObject.transform;
			Vector3 pos = parent.localPosition;

			// スクロールを積算し逆方向へ動かす
			pos.x = m_mapObjectBasePos[k].x - m_scrollPos.x;

			parent.localPosition = pos;
		}
	}

	/// <summary>
	/// True when the target's position falls inside the viewport, 0 to 1 inclusive on both axes;
	/// Start must have set the camera first.
	/// </summary>
	private bool IsScreen(GameObject target)
	{
		if(target == null)
			return false;

		Vector3 PosMiniMap = m_camera.WorldToViewportPoint(target.transform.position);

		if(PosMiniMap.x < 0 || 1 < PosMiniMap.x)
			return false;

		if(PosMiniMap.y < 0 || 1 < PosMiniMap.y)
			return false;

		return true;
	}
}
