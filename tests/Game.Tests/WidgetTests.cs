/*
 * Tests that add menu widgets to a scene, step frames and check the transforms, labels, sprites
 * and GUI controls that result. Private fields are wired by name through Set before content is
 * applied, and events go through EventDispatch.
 */
using UnityEngine;
using Xunit;

public class WidgetTests : SceneTest
{
	[Fact]
	public void GaugeScalesBetweenRatesAndCallsItsEnd()
	{
		MenuSpriteGauge gauge = Add<MenuSpriteGauge>();
		gauge.transform.localScale = new Vector3(200f, 10f, 1f);
		Frames(1);
		bool ended = false;
		gauge.SetPlayEndEvent(() => ended = true);

		// The gauge should scale x by the rate times its width of 200, so 200 at rate 1.
		gauge.Play(0.2f, 0.8f, 1.0f);
		Frames(15);
		// Halfway from 0.2 to 0.8 is 0.5, and 0.5 × 200 = 100.
		Assert.Equal(100f, gauge.transform.localScale.x, 0);
		Assert.False(ended);

		Frames(20);
		Assert.True(ended);
		// At the end rate, 0.8 × 200 = 160, and y keeps its 10.
		Assert.Equal(160f, gauge.transform.localScale.x, 1);
		Assert.Equal(10f, gauge.transform.localScale.y);

		// The next play starts from the last target.
		gauge.PlayCurrent(0.0f, 0.5f);
		Frames(30);
		Assert.Equal(1f, gauge.transform.localScale.x, 1);
	}

	[Fact]
	public void RotationIgnoresTheTimeScaleOnlyWhenAsked()
	{
		MenuSpriteRotate spin = Add<MenuSpriteRotate>();
		MenuSpriteRotate scaled = Add<MenuSpriteRotate>();
		scaled.m_ignoreTimeScale = false;
		// Only the component that still follows the time scale is frozen by the zero scale.
		Time.timeScale = 0f;

		Frames(30);
		Vector3 right = spin.transform.rotation * Vector3.right;
		// After 30 frames, the right axis is expected at 60 degrees: cos 60° ≈ 0.5 and sin 60° ≈
		// 0.866.
		Assert.Equal(0.5f, right.x, 2);
		Assert.Equal(0.866f, right.y, 2);
		Assert.Equal(1f, (scaled.transform.rotation * Vector3.right).x, 3);

		spin.m_reverseRotation = true;
		// Reversing for the same 30 frames brings the rotation back to 0 degrees.
		Frames(30);
		Assert.Equal(1f, (spin.transform.rotation * Vector3.right).x, 3);
	}

	[Fact]
	public void CostShowsFreeOrPriceWithItsCurrency()
	{
		MenuCost cost = Add<MenuCost>();
		UILabel costLabel = AddChild<UILabel>(cost);
		UILabel freeLabel = AddChild<UILabel>(cost);
		UISprite ring = AddChild<UISprite>(cost);
		UISprite rsr = AddChild<UISprite>(cost);
		Set(cost, "m_costLabel", costLabel);
		Set(cost, "m_freeLabel", freeLabel);
		Set(cost, "m_ringImage", ring);
		Set(cost, "m_rsrImage", rsr);

		cost.SetContent(120, MenuCost.Type.RSR);
		Assert.Equal("120", costLabel.text);
		Assert.True(costLabel.enabled);
		Assert.False(freeLabel.enabled);
		Assert.False(ring.enabled);
		Assert.True(rsr.enabled);

		// A cost of zero shows the free label and hides both currency sprites, whatever type is
		// passed.
		cost.SetContent(0, MenuCost.Type.Ring);
		Assert.True(freeLabel.enabled);
		Assert.False(costLabel.enabled);
		Assert.False(ring.enabled);
		Assert.False(rsr.enabled);

		// Disabling the component is expected to deactivate its whole GameObject.
		cost.enabled = false;
		Assert.False(cost.gameObject.activeSelf);
	}

	[Fact]
	public void TransitionEndBouncesTheTargetAndReturnsItToRest()
	{
		TransitionReaction reaction = Add<TransitionReaction>();
		reaction.transform.localPosition = new Vector3(5f, 0f, 0f);
		reaction.toOffset = new Vector3(0f, 10f, 0f);
		Frames(1);

		// A transition that starts adds no tween; only an end does.
		EventDispatch.GenerateEvent("OnGuiTransition", true);
		Assert.Null(reaction.GetComponent<TweenPosition>());

		EventDispatch.GenerateEvent("OnGuiTransition", false);
		Frames(4);
		// Four frames in, the target should sit above rest and be scaled past 1.05.
		Assert.True(reaction.transform.localPosition.y > 5f);
		Assert.True(reaction.transform.localScale.x > 1.05f);

		Frames(10);
		Assert.Equal(new Vector3(5f, 0f, 0f), reaction.transform.localPosition);
		Assert.Equal(1f, reaction.transform.localScale.x, 3);
		Assert.False(reaction.GetComponent<TweenPosition>().enabled);

		// A second end mid-bounce bounces again from rest and returns there.
		EventDispatch.GenerateEvent("OnGuiTransition", false);
		Frames(4);
		EventDispatch.GenerateEvent("OnGuiTransition", false);
		Frames(14);
		Assert.Equal(new Vector3(5f, 0f, 0f), reaction.transform.localPosition);
		Assert.Equal(1f, reaction.transform.localScale.x, 3);

		// Disabled mid-bounce, the target goes back to rest.
		EventDispatch.GenerateEvent("OnGuiTransition", false);
		Frames(4);
		reaction.enabled = false;
		Assert.Equal(new Vector3(5f, 0f, 0f), reaction.transform.localPosition);
		Assert.False(reaction.GetComponent<TweenScale>().enabled);
	}

	class TextureDrawer : MonoBehaviour
	{
		public Texture m_texture;

		void OnGUI()
		{
			GUIx.DrawTexture(new Rect(100f, 50f, 128f, 64f), new Vector2(0.5f, 0f), new Vector2(1f, 0.5f), m_texture);
		}
	}

	[Fact]
	public void TextureRegionIsDrawnScaledIntoTheScreenRect()
	{
		TextureDrawer drawer = Add<TextureDrawer>();
		drawer.m_texture = new Texture2D(128, 64);
		Frames(1);

		// Half the texture fills 128 x 64, so the whole texture is drawn at twice its size,
		// shifted left by the region's start.
		GUIControl box = Assert.Single(EngineRuntime.LastFrameControls);
		Assert.Equal("Box", box.Kind);
		// Here the region starts at u = 0.5, so the shift is 0.5 × 256 = 128, which gives x = 100
		// − 128 = −28. It starts at v = 0, so y stays 50.
		Assert.Equal(new Rect(-28f, 50f, 256f, 128f), box.Rect);

		drawer.m_texture = null;
		Frames(1);
		// With no texture, no control is drawn.
		Assert.Empty(EngineRuntime.LastFrameControls);
	}
}
