/*
 * Shows a count icon that floats just above a moving source once a matching OnSetCount event
 * arrives, fades during the last half second, then hides. The constructor subscribes and hides it,
 * Event_OnSetCount restarts the timer, and each Update call advances the timer and moves the icon.
 */
using UnityEngine;

/// <summary>
/// カウントを、対象から浮かんでくるように表示する
/// </summary>
public class HudContent_FloatingCount
{
	public enum Type
	{
		Shield,
		Slip,
	}
	GameObject m_container;
	UISprite m_icon;								// Hudのアイコン
	/// <summary>
	/// A value of -1 means idle; otherwise it is the seconds elapsed since the last matching event.
	/// </summary>
	float m_runningTime = -1;						// 実行中の時間
	float m_floatingScoreTime;	//カウントが浮かんでいる時間
	
	Type m_type;
	public HudContent_FloatingCount(GameObject sourceObject, float floatingScoreTime, AnimationCurve floatingScoreSpeed, Type type)
	{
		m_container = sourceObject;
		m_container.SetActiveRecursively(true);
		m_icon = sourceObject.GetComponentInChildren<UISprite>();
		m_type = type;
		m_floatingScoreTime = floatingScoreTime;
		//非アクティブにする
		Reset();
		
		EventDispatch.RegisterInterest("OnSetCount", this);
	}
	
	public void Update(Vector3 position)
	{
		UpdateActiveEntries(position);
	}
	
	public void OnResetOnNewGame()
	{
		Reset();
	}
	
	public void OnPauseStateChanged(bool paused)
	{
	}
	
	public void OnPlayerDeath()
	{
	}
	
	private void Reset()
	{
		//非表示にする
		m_runningTime = -1;
		m_container.SetActiveRecursively(false);
	}
	
	void UpdateActiveEntries(Vector3 currentScoreSource)
	{
		if (m_runningTime >= 0)
		{
			m_runningTime += Time.deltaTime;
			if (m_runningTime >= m_floatingScoreTime)
			{
				// 終了

				m_runningTime = -1;
				//非表示にする
				m_container.SetActiveRecursively(false);
			}
			else
			{
				// 実行中
				Vector3 pos = currentScoreSource;
				pos.y += 0.3f;
				
				//フェード
				if (m_runningTime >= m_floatingScoreTime - 0.5f)
				{
					// Alpha drops from 1 to 0 over the final 0.5 s; with a 2 s time, 1.75 s
					// elapsed gives 0.5.
					float alpha = (m_floatingScoreTime - m_runningTime) * 2f;
					m_icon.alpha = alpha;
				}
				
				m_container.transform.position = pos;
			}
		}
	}
	
	void Event_OnSetCount(Type type, int count)
	{
		if (type == m_type)
		{
			//アクティブにする
			m_container.SetActiveRecursively(true);
			m_runningTime = 0;
			// Larger counts are clamped, so 12 picks the sprite fig_ef_9.
			count = Mathf.Min(count, 9);
			m_icon.spriteName = "fig_ef_" + count.ToString();
			// This resets the opacity left over from an earlier fade.
			m_icon.alpha = 1;
		}
	}
}
