/*
 * Immediate-mode GUI helpers that draw part of a texture into a screen rectangle. The public
 * DrawTexture overloads turn UV corners into a Rect and funnel into the private overload. That
 * overload draws the whole texture scaled and shifted inside a clipping group, so only the chosen
 * UV region fills screenRect. DrawScaleTexture builds a nine-slice frame on top of this by drawing
 * each third of the texture into corner, edge and center cells. Like any GUI drawing, these calls
 * belong inside OnGUI.
 */
using UnityEngine;

public class GUIx
{
	/// <summary>
	/// Converts two corner points into a Rect; Vector2Rect below takes a corner and a size instead.
	/// </summary>
	public static Rect MinMaxRect(Vector2 min, Vector2 max) {
		return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
	}

	public static Rect Vector2Rect(Vector2 topLeft, Vector2 size) {
		return new Rect(topLeft.x, topLeft.y, size.x, size.y);
	}

	/// <summary>
	/// テクスチャを描画する.
	/// </summary>
	/// <param name="screenRect">出力先の矩形.</param>
	/// <param name="uvMin">元画像のUV最小値.</param>
	/// <param name="uvMax">元画像のUV最大値</param>
	/// <param name="texture">元画像</param>
	public static void DrawTexture(Rect screenRect, Vector2 uvMin, Vector2 uvMax, Texture texture) {
		DrawTexture (screenRect, MinMaxRect(uvMin, uvMax), texture, false);
	}

	/// <summary>
	/// テクスチャを描画する.
	/// </summary>
	/// <param name="screenRect">出力先の矩形.</param>
	/// <param name="uvMin">元画像のUV最小値.</param>
	/// <param name="uvMax">元画像のUV最大値</param>
	/// <param name="texture">元画像</param>
	/// <param name="texelAdjust">隣接する画像情報と重ならないように補正をかける場合はtrue.</param>
	public static void DrawTexture(Rect screenRect, Vector2 uvMin, Vector2 uvMax, Texture texture, bool texelAdjust) {
		DrawTexture (screenRect, MinMaxRect(uvMin, uvMax), texture, texelAdjust);
	}

	/// <summary>
	/// テクスチャを描画する.
	/// </summary>
	/// <param name="screenRect">出力先の矩形.</param>
	/// <param name="uvs">元画像の色を取る矩形.正規化された0~1での矩形指定.</param>
	/// <param name="texture">元画像</param>
	public static void DrawTexture(Rect screenRect, Rect uvs, Texture texture) {
		DrawTexture (screenRect, uvs, texture, false);
	}

	/// <summary>
	/// テクスチャを描画する.
	/// </summary>
	/// <param name="screenRect">出力先の矩形.</param>
	/// <param name="uvs">元画像の色を取る矩形.正規化された0~1での矩形指定.</param>
	/// <param name="texture">元画像</param>
	/// <param name="texelAdjust">隣接する画像情報と重ならないように補正をかける場合はtrue.</param>
	private static void DrawTexture(Rect screenRect, Rect uvs, Texture texture, bool texelAdjust) {
		// A zero-size source or target, or a missing texture, draws nothing.
		if( (uvs.width == 0)
		 || (uvs.height== 0)
		 || (screenRect.width == 0)
		 || (screenRect.height== 0) 
		 || (texture == null) ) { 
			return; 
		}

		// --------------------------------------
		// テクスチャサイズに応じた情報を計算する
		// --------------------------------------
		
		// UV座標調整用のオフセット
		Rect uvsAdjusted;
		if(texelAdjust) {
			// Moves each UV edge inward by half a texel. On a 256-pixel-wide texture that is
			// 0.5/256, about 0.002, so sampling stays off the neighbouring pixels.
			Vector2 texelSize = new Vector2( 0.5f / texture.width, 0.5f / texture.height );
			uvsAdjusted = Rect.MinMaxRect(uvs.xMin + texelSize.x, uvs.yMin + texelSize.y, uvs.xMax - texelSize.x, uvs.yMax - texelSize.y);
		}
		else {
			// 補正なし
			uvsAdjusted = uvs;
		}

		// 描画範囲
		Vector2 screenSize = new Vector2(screenRect.width, screenRect.height);
		// UV範囲
		Vector2 uvSize = new Vector2(uvsAdjusted.width, uvsAdjusted.height);
		// テクスチャサイズ
		Vector2 textureSize = new Vector2(texture.width, texture.height);
		// 幅も高さも1の状態のサイズ
		Vector2 unitSize = Vector2.Scale(textureSize, uvSize);

		// テクスチャ頂点の推定スケール
		// screenSize = Vector2.Scale(unitSize, componetScale)がなりたつ要素ごとのスケーリングを求める
		Vector2 componetScale = new Vector2( screenSize.x / unitSize.x, screenSize.y / unitSize.y );
		// テクスチャ頂点オフセット
		Vector2 textureOffset = new Vector2(uvsAdjusted.xMin * textureSize.x, uvsAdjusted.yMin * textureSize.y);
		// テクスチャ頂点オフセット(scaled)
		Vector2 textureOffsetScaled = new Vector2(textureOffset.x * componetScale.x, textureOffset.y * componetScale.y) * -1.0f;
		// テクスチャ頂点領域 scaled
		Vector2 textureSizeScaled = Vector2.Scale(componetScale, textureSize);
		// テクスチャ頂点領域 scaled + offset
		Rect textureRect = Vector2Rect(textureOffsetScaled, textureSizeScaled);

		//--------------
		// OnGuiで描画する
		//--------------
		GUI.BeginGroup(screenRect);
		GUIStyle imageStyle = new GUIStyle();
		// The style's background draws the texture, so texture must be a Texture2D or the explicit
		// cast throws.
		imageStyle.normal.background = (Texture2D) texture;
		// For example, a 256x256 texture with uvs at (0.25, 0.25) of size 0.5 gives a 128x128 unit
		// size. Drawn into a 64x64 screenRect, the scale is 0.5, so the full texture is boxed at
		// (-32, -32) with size 128x128. The group then clips it to the chosen quarter.
		GUI.Box(textureRect, (string)null, imageStyle);

		GUI.EndGroup();
	}

	/// <summary>
	/// Splits the texture into a 3x3 grid of equal cells. Corners keep the cell size, edges stretch
	/// along the space between the corners, and the center fills the middle.
	/// </summary>
	private static void DrawScaleTexture(Rect screenRect, Texture texture) {
		if( (screenRect.width == 0)
		 || (screenRect.height == 0)
		 || (texture == null) 
		 || (texture.width == 0)
		 || (texture.height == 0) ) {
			return;
		}
	
		Vector2 screenSize = new Vector2(screenRect.width, screenRect.height);
		Vector2 screenHalfSize = screenSize / 2.0f;

		Vector2 uvSize = new Vector2(1, 1);
		Vector2 uvUnitSize = uvSize / 3.0f;

		Vector2 textureSize = new Vector2(texture.width / 3.0f, texture.height / 3.0f);
		// Corners shrink to half the screen when the screen is smaller than two cells, so opposite
		// corners meet instead of overlapping.
		Vector2 insetSize = new Vector2(	
				Mathf.Min(screenHalfSize.x, textureSize.x),
				Mathf.Min(screenHalfSize.y, textureSize.y)	);
		// For example, a 90x90 texture gives 30x30 cells; in a 200x100 screen the corners are
		// 30x30 and the edges stretch over 140 by 40.
		Vector2 expandSize = new Vector2(
				screenSize.x - textureSize.x * 2,
				screenSize.y - textureSize.y * 2 );

		// Coordinates below are relative to screenRect because of this group.
		GUI.BeginGroup(screenRect);

		// Each piece goes through the three-argument DrawTexture, so no half-texel adjustment is
		// applied at the cell borders.
		DrawTexture(Vector2Rect(Vector2.zero, insetSize),                               Vector2Rect(Vector2.zero,                         uvUnitSize), texture);
		DrawTexture(Vector2Rect(new Vector2(screenSize.x - insetSize.x, 0), insetSize), Vector2Rect(new Vector2(uvSize.x - uvUnitSize.x, 0), uvUnitSize), texture);
		DrawTexture(Vector2Rect(new Vector2(0, screenSize.y - insetSize.y), insetSize), Vector2Rect(new Vector2(0, uvSize.y - uvUnitSize.y), uvUnitSize), texture);
		DrawTexture(Vector2Rect(screenSize - insetSize, insetSize),                     Vector2Rect(uvSize - uvUnitSize,                  uvUnitSize), texture);

		// If either stretch size is zero or negative, the center is skipped. For example, a
		// 50-wide screen with 30-wide cells leaves -10, so no top, bottom or center pieces are
		// drawn.
		bool drawCenter = true;
		
		if(expandSize.x > 0) {
			DrawTexture(Vector2Rect(new Vector2(insetSize.x, 0),                                    new Vector2(expandSize.x, insetSize.y)),  Vector2Rect(new Vector2(uvUnitSize.x, 0),               uvUnitSize), texture);
			DrawTexture(Vector2Rect(new Vector2(insetSize.x, screenSize.y - insetSize.y),           new Vector2(expandSize.x, insetSize.y)),  Vector2Rect(new Vector2(uvUnitSize.x, uvSize.y - uvUnitSize.y), uvUnitSize), texture);
		}
		else {
			drawCenter = false;
		}

		if(expandSize.y > 0) {
			DrawTexture(Vector2Rect(new Vector2(0, insetSize.y),                                    new Vector2(insetSize.x, expandSize.y)),  Vector2Rect(new Vector2(0, uvUnitSize.y),                uvUnitSize), texture);
			DrawTexture(Vector2Rect(new Vector2(screenSize.x - insetSize.x, insetSize.y),           new Vector2(insetSize.x, expandSize.y)),  Vector2Rect(new Vector2(uvSize.x - uvUnitSize.x, uvUnitSize.y), uvUnitSize), texture);
		}
		else {
			drawCenter = false;
		}

		if(drawCenter) {
			DrawTexture(Vector2Rect(insetSize,                                      expandSize),                              Vector2Rect(uvUnitSize,                           uvUnitSize), texture);
		}

		GUI.EndGroup();
	}
}
