/*
 * Loads a character model from a downloadable asset bundle, parents it under a configured
 * transform and plays its animation on request. Once a set time has passed it raises
 * "OnEggmanGetEmerald", and once the animation stops it raises "OnEggmanDisappeared". Callers must
 * call Load, wait for IsLoaded and then call play, because the model exists only after the
 * asynchronous OnLoadSuccess callback. Update drives both events from the shared flags and timer.
 * Game-finished and game-suspended events hide the model and clear the animation flag, so no
 * disappearance event fires afterwards.
 */
using UnityEngine;

namespace Belletra
{
	public class Eggman : MonoBehaviour
	{
		//------------------------------
		// static variable
		//------------------------------
		private static Eggman instance;

		//------------------------------
		// variable
		//------------------------------
		private bool m_isLoaded;
		[SerializeField]
		private Transform m_transform;
		/// <summary>
		/// Seconds that Update counts before it raises "OnEggmanGetEmerald". With the default 4.0
		/// at 60 frames per second, that is about 240 frames.
		/// </summary>
		[SerializeField]
		private float m_getEmeraldTime = 4.0f;

		private GameObject m_model;
		private string m_key;
		private bool m_isAnim;
		/// <summary>
		/// Latches after the emerald event, so the event is raised once per play or Load; both of
		/// these clear it.
		/// </summary>
		private bool m_isGetEmerald;
		private float m_animTimer;
		//-------------------------------------
		// method
		//-------------------------------------
		//------------------------------
		// static function
		//------------------------------
		public static Eggman Instance
		{
			get
			{
				return instance;
			}
		}

		public bool IsAnim
		{
			get
			{
				return this.m_isAnim;
			}
		}
	
		void Awake()
		{
			// The component that wakes last replaces any earlier one as Instance.
			instance = this;
		}


		void Start()
		{
			this.m_isLoaded = false;
            this.m_isAnim = false;
			this.m_isGetEmerald = false;
			this.m_animTimer = 0.0f;
			EventDispatch.RegisterInterest( "OnGameFinished", this );
            EventDispatch.RegisterInterest("OnGameSuspended",  this );
		}
		

		void Update()
		{
			// Nothing runs until a model exists. The timer starts counting as soon as loading
			// completes, and play restarts it from zero.
			if ( this.m_isLoaded && this.m_model != null ) {
				if ( !this.m_isGetEmerald ) {
					m_animTimer += Time.deltaTime;
					if( this.m_animTimer > this.m_getEmeraldTime ) {
						this.m_isGetEmerald = true;
						this.m_animTimer = 0.0f;
						EventDispatch.GenerateEvent( "OnEggmanGetEmerald" );
					}
				}
				if ( this.m_isAnim ) {
					// Polled each frame, so the disappearance event fires on the first frame the
					// model's Animation is no longer playing.
					if ( !this.m_model.animation.isPlaying ) {
						EventDispatch.GenerateEvent( "OnEggmanDisappeared" );
						this.Invisible();
						this.m_isAnim = false;
					}
				}
			}
		}


		void Event_OnGameFinished()
		{
			this.Invisible();
			this.m_isAnim = false;
		}


        void Event_OnGameSuspended()
        {
            this.Invisible();
            this.m_isAnim = false;
        }


		/// <summary>
		/// The model shows up only later, through OnLoadSuccess, so check IsLoaded before calling
		/// play.
		/// </summary>
		public void Load()
		{
			string name = "Eggman_0";
			m_isLoaded = false;
			// The returned key is used later in OnLoadSuccess to fetch and unload the bundle.
			this.m_key = DLCManager.Instance.Load( DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA, name, OnLoadSuccess, OnLoadFailure );
			this.m_isAnim = false;
			this.m_isGetEmerald = false;
			this.m_animTimer = 0.0f;
		}

		public void play()
		{
            // Assumes a model exists, so check IsLoaded first.
            this.m_model.SetActive( true );
            this.m_model.animation.Play();
			this.m_isAnim = true;
			this.m_isGetEmerald = false;
			this.m_animTimer = 0.0f;
		}
		
		private void OnLoadSuccess(AssetBundleResult result)
		{
			// A repeated Load replaces the previous instance instead of leaving two.
			if ( this.m_model != null ) {
				GameObject.Destroy( this.m_model );
				this.m_model = null;
			}
			this.m_model = (GameObject)GameObject.Instantiate( DLCManager.Instance.LoadGameObject( this.m_key ) );
			Transform transform = this.m_model.transform;
			// The prefab's world position is read before parenting and reapplied as the local
			// position, so it becomes an offset from m_transform.
			Vector3 pos = transform.position;
			Quaternion rot = transform.localRotation;
			Vector3 scale = transform.localScale;
			this.m_model.SetActive( false );
			transform.parent	   = this.m_transform;
			transform.localPosition = pos;
			transform.localRotation = rot;
			transform.localScale	= scale;

			// The bundle is unloaded right after instantiating, while the instance stays in the
			// scene.
			DLCManager.Instance.Unload( this.m_key );
			this.m_isLoaded = true;
		}


		private void OnLoadFailure(AssetBundleResult result)
		{
		}

		public bool IsLoaded()
		{
			return m_isLoaded;
		}


		public void Invisible()
		{
			// Without a model (before load, after a failed load or Destroy) there is nothing to hide.
			if ( this.m_model != null ) {
				this.m_model.SetActive( false );
			}
		}


		public void Destroy()
		{
			this.Invisible();
			GameObject.Destroy( this.m_model );
			this.m_model = null;
			this.m_isLoaded = false;
			this.m_isGetEmerald = false;
		}
	}
} // end of namespace
