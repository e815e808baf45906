using UnityEngine;
using Belletra;

/// <summary>
/// TestBootRoot
/// テストメニューより起動する内部テスト用テストスクリプト.
/// 画面のルート制御用クラス.
/// </summary>
public class TestBootRoot : MonoBehaviour
{
	/**********/
	// event
	/**********/
	public static readonly string OnDestroyEventName			= "OnDestroyTestBoot";
	/// <summary>
	/// Raised from OnDestroy so other listeners can react to the whole test menu closing.
	/// </summary>
	public static readonly string OnDestroiedEventName			= "OnDestroiedTestBoot";

	/// <summary>
	/// 開始.
	/// </summary>
	private void Start()
	{
		// 削除.
		EventDispatch.RegisterInterest( OnDestroyEventName, this );
	}

	/// <summary>
	/// 破棄時の処理.
	/// </summary>
	private void OnDestroy()
	{
		EventDispatch.UnregisterInterest( OnDestroyEventName, this );
		EventDispatch.GenerateEvent( OnDestroiedEventName );
	}

	// From Event.
	private void Event_OnDestroyTestBoot()
	{
		// The name is "Event_" followed by the registered event name, the same pattern as
		// Event_OnTestBootNextFlow in TestBootState.
		Destroy( gameObject );
	}
}
