/*
 * Animates the object's x scale as a fill gauge between two rates of its starting width. It uses
 * real time since startup, so the game's time scale does not affect it. An optional callback runs
 * once when a play ends.
 */
using UnityEngine;
using System;

public class MenuSpriteGauge : MonoBehaviour
{
	Vector3	mSize;

	bool	mIsPlay;
	float	mBeginRate;
	float	mEndRate;
	float	mCurrentRate;
	float	mBeginTime;
	float	mPlayTime;
	System.Action mPlayEndEvent;

	// 初期化
	void Start()
	{
		// The starting scale counts as full size; every rate is a fraction of mSize.x.
		mSize = transform.localScale; 

		mIsPlay		= false;
		mBeginRate	= 0.0f;
		mEndRate	= 0.0f;
		mCurrentRate	= 0.0f;
		mBeginTime	= 0.0f;
		mPlayTime	= 0.0f;	
	}

	// 処理
	void Update()
	{
		if (mIsPlay)
		{
			float elapsedTime = Time.realtimeSinceStartup - mBeginTime;
			if (mPlayTime < elapsedTime)
			{
				// Both values become 1, so the ratio below is exactly 1 and the last frame lands
				// on the end rate. The callback is cleared, so it fires once.
				elapsedTime = mPlayTime = 1.0f;	// 一周したら終了
				mIsPlay = false;
				if (mPlayEndEvent != null)
				{
					mPlayEndEvent.Invoke();
					mPlayEndEvent = null;
				}
			}

			// This is the change from the begin rate, not an absolute rate. Example: begin 0.2,
			// end 0.8, half the time gone gives 0.3, so the width is 0.5 of full, kept between 1
			// and full width.
			mCurrentRate = (mEndRate - mBeginRate) * (elapsedTime / mPlayTime);

			float beginSize = mSize.x * mBeginRate;
			float playSize = mSize.x * mCurrentRate;
			float playRate = Mathf.Clamp((beginSize + playSize), 1.0f, mSize.x) ;
			transform.localScale = new Vector3(playRate, mSize.y, mSize.z);
		}
	}

	/// <summary>
	/// 指定した割合までゲージとして表示する
	/// （現在の位置からのアニメーション）
	/// </summary>
	public void PlayCurrent(float endRate)
	{
		PlayCurrent(endRate, 1.0f);
	}

	/// <summary>
	/// 指定した割合まで指定した時間でゲージとして表示する
	/// （現在の位置からのアニメーション）
	/// </summary>
	public void PlayCurrent(float endRate, float time)
	{
		// Starts from the last requested end rate, not from the width now shown.
		Play(mEndRate, endRate, time);
	}

	/// <summary>
	/// 指定した割合までゲージとして表示する
	/// （指定した位置からのアニメーション）
	/// </summary>
	public void Play(float beginRate, float endRate)
	{
		Play(beginRate, endRate, 1.0f);
	}

	/// <summary>
	/// 指定した割合まで指定した時間で指定した位置からゲージとして表示する
	/// （指定した位置からのアニメーション）
	/// </summary>
	public void Play(float beginRate, float endRate, float time)
	{
		mIsPlay		= true;
		mBeginRate	= beginRate;
		mEndRate	= endRate;
		mBeginTime	= Time.realtimeSinceStartup;
		mPlayTime	= time;
	}

	/// <summary>
	/// アニメーション再生終了時のコールバックイベント登録用.
	/// </summary>
	/// <param name="endEvent"></param>
	public void SetPlayEndEvent(Action endEvent)
	{
		mPlayEndEvent = endEvent;
	}
}
