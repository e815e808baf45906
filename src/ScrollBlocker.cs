/*
 * Only holds a camera set in the Inspector; the class has no behaviour of its own.
 */
using UnityEngine;
using Belletra;

/// <summary>
/// Anchorで配置されるscrollViewでは,Scroll内のカメラとスクロールバーの描画Cameraにそれぞれ
/// ScrollBlockerを設定してください。
/// </summary>
public class ScrollBlocker : MonoBehaviour {

	[SerializeField]
	Camera m_camera = null;

}
