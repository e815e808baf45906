/*
 * Plays a short move-and-grow bounce on a target transform when a GUI transition ends. While
 * enabled it is registered with EventDispatch for "OnGuiTransition", and a call with started false
 * starts NGUI position and scale tweens from the rest pose captured once. Disabling unregisters
 * and puts any tweens back at that rest pose, stopped.
 */
using UnityEngine;
using Belletra;


public class TransitionReaction : MonoBehaviour 
{
    public Transform    tweenTarget;
    
    /// <summary>
    /// With this default curve, 0 at both ends and 1 halfway, the tween goes out to its target
    /// value and returns to rest over the duration.
    /// </summary>
    public AnimationCurve   animationOffset = new AnimationCurve( new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1.0f, 0f));
    public Vector3          fromOffset      = Vector3.zero;
    public Vector3          toOffset        = Vector3.zero;
    public float            durationOffset  = 0.30f;
    public UITweener.Method methodOffset;

    public AnimationCurve   animationScale  = new AnimationCurve( new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1.0f, 0f));
    public Vector3          fromScale       = Vector3.one;
    public Vector3          toScale         = new Vector3(1.1f, 1.1f, 1.1f);
    public float            durationScale   = 0.30f;
    public UITweener.Method methodScale;

    
    /// <summary>
    /// Rest pose that every bounce starts from and returns to.
    /// </summary>
    Vector3    mOffset = Vector3.zero;
    Vector3    mScale  = Vector3.one;


  	/// <summary>
  	/// Ensures the rest pose is captured once, whether Start is run by Unity or from PlayAnimation.
  	/// </summary>
  	bool mStarted;

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			// Falls back to this object's own transform.
			if (tweenTarget == null) tweenTarget = transform;
			mOffset = tweenTarget.localPosition;
			mScale = tweenTarget.localScale;
		}
	}

	void OnEnable() 
	{
		EventDispatch.RegisterInterest("OnGuiTransition", this);
	}
    void OnDisable()
    {
		EventDispatch.UnregisterInterest("OnGuiTransition", this);

		// Snaps the target back to rest and stops the tween, so a bounce cut off by disabling
		// leaves it neither moved nor enlarged.
		if (mStarted && tweenTarget != null)
        {
            var tweenPosition = tweenTarget.GetComponent<TweenPosition>();
            if( tweenPosition != null)
            {
                tweenPosition.position = mOffset;
                tweenPosition.enabled = false;
            }
        }        
        
		if (mStarted && tweenTarget != null)
        {
            var tweenScale = tweenTarget.GetComponent<TweenScale>();
            if( tweenScale != null)
            {
                tweenScale.scale = mScale;
                tweenScale.enabled = false;
            }
        }
    }

    void Update()
    {
    }

    void	Event_OnGuiTransition(bool started) 
    {
		// Only the end of a transition, started false, plays the bounce.
		if(started)	{
			return;
		}
		PlayAnimation();
    }

    void    PlayAnimation()
    {
        if (enabled)
        {
			// An event can arrive before Unity has called Start, so the rest pose is captured here
			// in that case.
			if (!mStarted) Start();

			UITweener.Method method = methodOffset;
			AnimationCurve curve    = animationOffset;
			float duration          = durationOffset;
            // The offset is added to the rest position, e.g. rest (0,10,0) with toOffset (0,5,0)
            // peaks at (0,15,0).
            Vector3 position        = mOffset + toOffset;

            var tween = TweenPosition.Begin(tweenTarget.gameObject, duration, position);
            // Begin starts from where the target is; a bounce still under way starts again from rest.
            tween.from = mOffset;
            tween.method = method;
            tween.animationCurve = curve;
            
            method          = methodScale;
            curve           = animationScale;
            duration        = durationScale;
            // Scale is multiplied per axis, e.g. rest (2,2,1) with the default toScale peaks at
            // (2.2,2.2,1.1).
            Vector3 scale   = Vector3.Scale(mScale, toScale);
            var tweenS = TweenScale.Begin(tweenTarget.gameObject, duration, scale);
            // As with position, the scale tween restarts from rest rather than from a bounce under
            // way.
            tweenS.from = mScale;
            tweenS.method = method;
            tweenS.animationCurve = curve;
                        
		}
    }
}
