using UnityEngine;


/// <summary>
/// TestBoot_TestBase
/// テストメニューより起動する内部テスト用テストスクリプトの基底.
/// </summary>
public class TestBoot_TestBase : MonoBehaviour
{
	/***********/
	/** const */
	/***********/
	protected const float 	mButtonWidth	= 300.0f;
	protected const float 	mButtonHeight	= 50.0f;
	/// <summary>
	/// Spans add a 5-pixel gap between neighbouring cells.
	/// </summary>
	protected const float 	mButtonXSpan	= mButtonWidth+5.0f;
	protected const float 	mButtonYSpan	= mButtonHeight+5.0f;

	protected const float 	mTextWidth		= 900.0f;
	protected const float 	mTextHeight		= 50.0f;
	protected const float 	mTextXSpan		= mTextWidth+5.0f;
	protected const float 	mTextYSpan		= mTextHeight+5.0f;

	/// <summary>
	/// ボタン開始位置X
	/// </summary>
	/// <returns>The x.</returns>
	/// <param name="x">The x coordinate.</param>
	protected float ButtonX( int x )
	{
		// Positions are fixed pixels, not scaled to the screen. Column 2 starts at 10 + 2 * 305 =
		// 620.
		return 10 + x * mButtonXSpan;
	}

	/// <summary>
	/// ボタン開始位置Y
	/// </summary>
	/// <returns>The y.</returns>
	/// <param name="y">The y coordinate.</param>
	protected float ButtonY( int y )
	{
		// Row 1 starts at 10 + 1 * 55 = 65.
		return 10 + y * mButtonYSpan;
	}

	/// <summary>
	/// 指定箇所ボタンのRect
	/// </summary>
	/// <returns>The rect.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	protected Rect ButtonRect( int x, int y )
	{
		return new Rect( ButtonX(x), ButtonY(y), mButtonWidth, mButtonHeight );
	}

	/// <summary>
	/// テキスト開始位置X
	/// </summary>
	/// <returns>The x.</returns>
	/// <param name="x">The x coordinate.</param>
	protected float TextX( int x )
	{
		return 10 + x * mTextXSpan;
	}

	/// <summary>
	/// テキスト開始位置Y
	/// </summary>
	/// <returns>The y.</returns>
	/// <param name="y">The y coordinate.</param>
	protected float TextY( int y )
	{
		// Text rows use the same 55-pixel pitch as button rows, so TextRect(0, n) and
		// ButtonRect(0, n) share a y.
		return 10 + y * mTextYSpan;
	}

	/// <summary>
	/// 指定箇所テキストのRect
	/// </summary>
	/// <returns>The rect.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	protected Rect TextRect( int x, int y )
	{
		// The 900-pixel width spans about three button columns (3 * 305 = 915).
		return new Rect( TextX(x), TextY(y), mTextWidth, mTextHeight );
	}

	/// <summary>
	/// 処理実行中フラグ
	/// </summary>
	/// <value><c>true</c> if is executing; otherwise, <c>false</c>.</value>
	public bool IsExecuting	{ get; protected set; }
}
