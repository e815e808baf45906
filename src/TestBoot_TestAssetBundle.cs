/*
 * Downloads an asset bundle of a chosen type through DLCManager and shows the result, either as a
 * texture on mUITexture or as an instantiated object the user can rotate and zoom. The delegate in
 * mOnGUI works as a small state machine. OnGUI_Standby collects a choice. OnGUI_UnloadTexture
 * tears down the previous result and cancels its key. OnGUI_LoadTexture waits for that cancel to
 * finish, then starts the next load, returns after a clear, or leaves the screen. IsExecuting
 * stays raised from the unload step until a download callback or the clear path lowers it, and
 * Update applies touch rotation, pinch zoom and deferred resets to character and 3D objects.
 */
using System;
using UnityEngine;
using Belletra;
using Ionic.Zlib;

////////////////////////////////////////////////////////////////////////////////

//! AssetBundleのテスト.
public partial class TestBoot_TestAssetBundle : TestBoot_TestBase
{
    //! テクスチャ表示用.
    [SerializeField]
    private UITexture mUITexture;

    //! TextField
    private string mText;

    //! TextField(Name)
    private string mName;

    //! Assetのキー.
    private string mKey;

    //! 抜けるか.
    private bool mIsExit;

    //! メモリを消去するか.
    private bool mIsClear;

    //! テクスチャの表示と抜けるかどうかを同時に行うのは不可なので処理を切り替える.
    private Action mOnGUI;

    //! ロードオブジェクト.
    private GameObject mLoadObject;

    //! ロードタイプ.
    private DLCManager.Type mLoadType;
    
    //! メインカメラ.
    private Camera mMainCamera;

    //! タッチ情報.
    private TouchState mTouchState;

    //! タッチ情報.
    private Vector3 mPrevTouchPosition;

    //! タッチ情報.
    private Vector3 mCurrentTouchPosition;

    //! 回転情報.
    private Quaternion mCurrentRotation;

    //! カメラベース位置.
    private Vector3 mCameraBasePosition;

    //! カメラ調整位置.
    private float mCameraAdjustPosition;

    //! テストライト.
    private GameObject mLightObject;

    //! GUI表示.
    private bool mDisplayGUI;

    //! カメラ初期FOV.
    private float mCameraInitialFOV;

    //! リセットリクエスト.
    private bool mResetRequest;

    //! ピンチ開始時の長さ.
    private float mPinchStartLength;

    //! ピンチ比率.
    private float mPinchRatio;

    //! ピンチ中.
    private bool mIsPinching;

    //! ピンチ開始時のカメラFOV.
    private float mPinchStartFOV;
    
    //! タッチ状態.
    private enum TouchState
    {
        //! 待機中.
        Idle,

        //! 開始.
        Began,

        //! 移動中.
        Moved,

        //! 終了.
        Ended,
    };

    ////////////////////////////////////////////////////////////////////////

    //! コンストラクタ.
    public TestBoot_TestAssetBundle()
    {
    }

    //! 起動.
    private void Awake()
    {
        // A reset is only carried out from Update, so no request is pending at start, and the GUI
        // starts visible.
        mResetRequest = false;
        mDisplayGUI = true;

        // A white directional light is made a child of this object so loaded models are lit, and
        // Unity destroys it along with this object.
        mLightObject = new GameObject("TestLight");
        mLightObject.transform.parent = this.transform;
        Light light = mLightObject.AddComponent<Light>();
        light.transform.localPosition = Vector3.zero;
        light.color = Color.white;
        light.type = LightType.Directional;

        // The camera is found by its scene name; if it is missing, mMainCamera stays null and
        // AdjustCamera and Reset skip camera work, while the FOV kept here is what Reset restores.
        GameObject mainCamera = GameObject.Find("Main Camera");
        if(null != mainCamera)
        {
            mMainCamera = mainCamera.GetComponent<Camera>();
            mCameraInitialFOV = mMainCamera.fieldOfView;
        }
    }

    //! 更新.
    private void Update()
    {
        // オブジェクトの更新.
        UpdateObject();

        // The Reset button only sets mResetRequest inside OnGUI; the reset itself runs here, after
        // this frame's rotation has been applied.
        if(mResetRequest)
        {
            Reset();
        }
    }

    //! 有効.
    private void OnEnable()
    {
        // Each enable brings the screen back to the standby menu with empty inputs and no pending
        // exit or clear, so entering the test again starts fresh.
        this.IsExecuting = false;
        mText = String.Empty;
        mName = String.Empty;
        mKey = String.Empty;
        mIsExit = false;
        mIsClear = false;
        mTouchState = TouchState.Idle;
        mPrevTouchPosition = Vector3.zero;
        mCurrentTouchPosition = Vector3.zero;
        mCameraAdjustPosition = 0.0f;
        mOnGUI = OnGUI_Standby;
        mUITexture.gameObject.SetActive(false);
        // Reset shows the GUI again and, when a camera exists, restores its FOV and re-aims it
        // through AdjustCamera.
        Reset();
    }

    //! 無効.
    private void OnDisable()
    {
        // The texture display stays hidden until a texture download succeeds again.
        mUITexture.gameObject.SetActive(false);
    }

    //! 破棄.
    private void OnDestroy()
    {
    }

    //! GUI表示.
    private void OnGUI()
    {
        // mOnGUI is swapped among the OnGUI_* handlers, and whichever one is current runs on every
        // GUI event.
        if(mOnGUI != null)
        { 
            mOnGUI();
        }
    }

    //! GUI表示(待機中）.
    private void OnGUI_Standby()
    {
        // While a load is in flight only the loading label is drawn, so no button can start
        // another load or exit mid-transfer.
        if(!this.IsExecuting)
        {
            // 掃除表示中ではないので常に 0 にする.
            mIsClear = false;

            if(mDisplayGUI)
            {
                // Backボタン.
                if(CustomGUI.Button(ButtonRect(0, 1), "Back"))
                {
                    // Exit is not immediate: it also goes through the unload step, so the current
                    // object and key are released before OnGUI_LoadTexture raises the transition.
                    mIsExit = true;

                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                }

                // アセットバンドル[Texture]のダウンロード.
                if(CustomGUI.Button(ButtonRect(1, 1), "Load Tex"))
                {
                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                    mLoadType = DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX;
                }

                // アセットバンドル[Chara]のダウンロード.
                if(CustomGUI.Button(ButtonRect(2, 1), "Load Chara"))
                {
                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                    mLoadType = DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA;
                }

                // アセットバンドル[Stage]のダウンロード.
                if(CustomGUI.Button(ButtonRect(0, 2), "Load Stage"))
                {
                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                    mLoadType = DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE;
                }

                // アセットバンドル[Chao3D]のダウンロード.
                if (CustomGUI.Button(ButtonRect(1, 2), "Load Chao"))
                {
                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                    mLoadType = DLCManager.Type.ASSET_BUNDLE_CHAO3D;
                }

                // メモリの消去.
                if(CustomGUI.Button(ButtonRect(2, 2), "Clear"))
                {
                    // テクスチャの解放待ちへ.
                    mOnGUI = OnGUI_UnloadTexture;
                    // Clear reuses the unload path; OnGUI_LoadTexture then sees mIsClear and
                    // returns to standby without loading anything.
                    mIsClear = true;
                }

                // ファイルパスの表示.
                {
                    // The path is shown only after a Load call has returned a key, which
                    // MakeFileURL turns into the file URL.
                    if(String.Empty != mKey)
                    {
                        string path = Env.MakeFileURL(mKey, true);
                        CustomGUI.Label(TextRect(0, 3), "Path:" + path);
                    }
                }

                // IDの入力.
                mText = CustomGUI.TextField(TextRect(0, 4), mText);
                // mText is passed to Load as the bundle ID, and mName is used only by stage loads
                // to pick an object inside the packed bundle.
                mName = CustomGUI.TextField(TextRect(0, 5), mName);

                // メモリサイズを表示する
                {
                    // The used heap size lets the effect of Clear and of unloading be checked by
                    // eye.
                    CustomGUI.Label(TextRect(0, 6), "Mem:" + Profiler.usedHeapSize);
                }
            }

            // These two buttons sit outside the mDisplayGUI check, so after the GUI is hidden they
            // stay on screen for character and 3D loads and the GUI can be turned back on.
            switch(mLoadType)
            {
            case DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA:
            case DLCManager.Type.ASSET_BUNDLE_CHAO3D:
                // リセットボタン.
                if(CustomGUI.Button(ButtonRect(1, 10), "Reset"))
                {
                    mResetRequest = true;
                }

                // GUI表示.
                if(CustomGUI.Button(ButtonRect(2, 10), (mDisplayGUI ? "ON" : "OFF")))
                {
                    mDisplayGUI = (mDisplayGUI ? false : true);
                }
                break;
            }
   
		}
        else
        {
            // This label shows from the Load call until a download callback lowers IsExecuting.
            CustomGUI.Label(TextRect(0, 3), "Now Loading...");
        }
    }

    //! GUI表示(テクスチャの解放待ち）.
    private void OnGUI_UnloadTexture()
    {
        // The zoom offset is cleared so the next object is framed from the base distance.
        mCameraAdjustPosition = 0.0f;

        // 通信中状態にしてダウンロード、終了は行わせない.
        this.IsExecuting = true;

        // テクスチャが貼ってあるようなら剥がす.
        if(mUITexture.mainTexture != null)
        {
            // The texture is detached before its bundle is cancelled below.
            mUITexture.mainTexture = null;
            mUITexture.gameObject.SetActive(false);
        }

        // ロードオブジェクトの破棄.
        if(null != mLoadObject)
        {
            // The previous instance is destroyed here, so only one loaded object exists at a time.
            GameObject.Destroy(mLoadObject);
            mLoadObject = null;
        }

        // テクスチャのキャンセル.
        if(String.Empty != mKey)
        {
            // The previous bundle is unloaded by its key, and OnGUI_LoadTexture then waits on
            // IsCanceled before doing anything else.
            DLCManager.Instance.UnloadWithCancel(mKey);
        }

        // テクスチャの読み込み待ちへ.
        mOnGUI = OnGUI_LoadTexture;
    }

    //! GUI表示(テクスチャの読み込み待ち）.
    private void OnGUI_LoadTexture()
    {
        // テクスチャのキャンセル待ち.
        if(!DLCManager.Instance.IsCanceled())
        {
            // The state stays on this handler, and it returns on each GUI event until the cancel
            // completes.
            return;
        }

        // 未使用のアセットの解放を明示的に呼び出す.
        Resources.UnloadUnusedAssets();

        // メモリを消去するのであれば無条件でGUI表示(待機中）へ.
        if(mIsClear)
        {
            // The clear path lowers IsExecuting itself, because no download callback will run for
            // it.
            mOnGUI = OnGUI_Standby;
            this.IsExecuting = false;
            return;
        }

        // 抜けるなら抜ける.
        if(mIsExit)
        {
            // mOnGUI is left unchanged, so this event from AssetBundle to Main is raised on each
            // GUI event until the flow switches screens.
            EventDispatch.GenerateEvent(TestBootState.TransitionFlowEventName, new object[] { TestBootState.emFlow.AssetBundle, TestBootState.emFlow.Main });
            return;
        }

        // The returned key is used by the callbacks and by later unloads, and IsExecuting stays
        // true until one of the two callbacks runs.
        mKey = DLCManager.Instance.Load(mLoadType, mText, DidDownloadSuccess, DidDownloadFailure);

        // テクスチャの表示(待機中）へ.
        mOnGUI = OnGUI_Standby;
    }

    //! テクスチャのダウンロード成功コールバック.
    private void DidDownloadSuccess(AssetBundleResult result)
    {
        // The callback branches on mLoadType as it was set by the button pressed, and a type with
        // no branch here only unloads and lowers IsExecuting.
        if(mLoadType == DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX)
        {
            // テクスチャの表示.
            mUITexture.mainTexture = result.Texture;

            // 元の解像度に戻す.
            mUITexture.transform.localScale = new Vector3(result.Texture.width / 2.0f, result.Texture.height / 2.0f, 0.0f);

            // The object is shown only after its texture and scale are set; the scale is half the
            // pixel size, so a 512x256 texture gets a 256x128 scale.
            mUITexture.gameObject.SetActive(true);
        }
        else if(mLoadType == DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA)
        {
            // ゲームオブジェクトを取得.
            GameObject obj = DLCManager.Instance.LoadGameObject(mKey);
            // Character objects are placed at the origin with no rotation, which is the point
            // AdjustCamera aims at.
            mLoadObject = (GameObject)(GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity));

            AdjustCamera();
        }
        else if(mLoadType == DLCManager.Type.ASSET_BUNDLE_RESOURCE_STAGE)
        {
            // ゲームオブジェクトを取得.
            GameObject obj = DLCManager.Instance.LoadPackedGameObject(mKey, mName);
            // A stage keeps the prefab's own transform, and the camera is not re-aimed for it.
            mLoadObject = (GameObject)(GameObject.Instantiate(obj));
        }
        else if (mLoadType == DLCManager.Type.ASSET_BUNDLE_CHAO3D)
        {
            // ゲームオブジェクトを取得.
            GameObject obj = DLCManager.Instance.LoadGameObject(mKey);
            mLoadObject = (GameObject)(GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity));

            AdjustCamera();
        }

        // キャンセル.
        DLCManager.Instance.UnloadWithCancel(mKey);

        // 通信中状態を解除.
        this.IsExecuting = false;
    }

    /// <summary>
    /// A failure only lowers IsExecuting; mKey is kept, so the next unload step still cancels it.
    /// </summary>
    private void DidDownloadFailure(AssetBundleResult result)
    {
        // 通信中状態を解除.
        this.IsExecuting = false;
    }

    /*
     * カメラ位置を現在のロード済みオブジェクトの位置に基づいて補正する
     */
    private void AdjustCamera()
    {
        // Without a camera there is nothing to place.
        if(null == mMainCamera)
        {
            return;
        }

        Vector3 min;
        Vector3 max;
        GetBoundingSize(out min, out max);

        mCameraBasePosition = Vector3.zero;
        // The distance is five times the object's height; bounds from y=0 to y=2 give z=10 and
        // y=1, so the camera sits at (0, 1, -10) and looks at (0, 1, 0).
        mCameraBasePosition.z = Mathf.Abs(max.y - min.y) * 5.0f;
        mCameraBasePosition.y = (max.y + min.y) * 0.5f;

        Vector3 cameraPos = Vector3.zero;
        cameraPos.x = 0.0f;
        // mCameraAdjustPosition shifts the camera along z from the base distance, and positive
        // values move it toward the object.
        cameraPos.z = -mCameraBasePosition.z + mCameraAdjustPosition;
        cameraPos.y = mCameraBasePosition.y;
        mMainCamera.transform.localPosition = cameraPos;
        // The target is at the camera's own height, so the view stays level.
        mMainCamera.transform.LookAt(new Vector3(0.0f, cameraPos.y, 0.0f), Vector3.up);
    }

    private void UpdateObject()
    {
        if(null == mLoadObject)
        {
            return;
        }

        // Only character and 3D objects rotate; textures and stages return here.
        switch(mLoadType)
        {
        case DLCManager.Type.ASSET_BUNDLE_RESOURCE_CHARA:
        case DLCManager.Type.ASSET_BUNDLE_CHAO3D:
            break;
        default:
            return;
        }

        // The previous position must be saved before the touch update overwrites the current one,
        // so delta is this frame's movement.
        mPrevTouchPosition = mCurrentTouchPosition;

        UpdateMobileTouch();

        // Moved is reached one frame after Began, so the first delta starts from the position read
        // in the Began frame and not from a stale one.
        if(null != mLoadObject && (mTouchState == TouchState.Moved))
        {
            Vector3 delta = mCurrentTouchPosition - mPrevTouchPosition;
           
            // Half a degree per pixel: a 40 px horizontal drag turns the object 20 degrees about
            // the down axis.
            delta *= 0.5f;

            Quaternion qy = Quaternion.AngleAxis(delta.y, Vector3.right);
            Quaternion qx = Quaternion.AngleAxis(delta.x, Vector3.down);
            Quaternion q = qy * qx;

            // Multiplying on the left applies each drag in world axes on top of the total so far,
            // so a vertical drag tilts about world right whatever the current orientation.
            mCurrentRotation = q * mCurrentRotation;

            mLoadObject.transform.rotation = mCurrentRotation;
        }
    }

    private void Reset()
    {
        if(null != mLoadObject)
        {
            // A zero angle gives the identity rotation.
            mLoadObject.transform.localRotation = Quaternion.AngleAxis(0.0f, Vector3.up);
        }

        if(null != mMainCamera)
        {
            mCameraAdjustPosition = 0.0f;
            mMainCamera.fieldOfView = mCameraInitialFOV;
            AdjustCamera();
        }

        mDisplayGUI = true;
        // Clearing the request here stops Update from running Reset again next frame.
        mResetRequest = false;
    }

    private void UpdateEditorTouch()
    {
        // This mirrors MobileObjectAction for the mouse, with button 0 in place of a touch.
        mCurrentTouchPosition = Input.mousePosition;

        switch(mTouchState)
        {
        case TouchState.Idle:
            if(Input.GetMouseButtonDown(0))
            {
                mTouchState = TouchState.Began;
                mCurrentRotation = mLoadObject.transform.rotation;
            }
            break;
        case TouchState.Began:
            mTouchState = TouchState.Moved;
            break;
        case TouchState.Moved:
            if(Input.GetMouseButtonUp(0))
            {
                mTouchState = TouchState.Ended;
            }
            break;
        case TouchState.Ended:
            mTouchState = TouchState.Idle;
            break;
        }

        float scroll = Input.GetAxis("Mouse ScrollWheel");
        scroll = Mathf.Clamp(scroll, -2.0f, 2.0f);
        // Each scroll unit changes FOV by 15 degrees, so a scroll of 0.1 narrows it by 1.5, and
        // the result stays within 10 to 170.
        mMainCamera.fieldOfView -= scroll * 15.0f;
        mMainCamera.fieldOfView = Mathf.Clamp(mMainCamera.fieldOfView, 10.0f, 170.0f);
    }

    private void UpdateMobileTouch()
    {
        // Pinch zoom comes first; while two or more fingers are down, the rotation state machine
        // does not advance.
        if(MobileCameraAction() == false)
        {
            MobileObjectAction();
        }
    }

    private void MobileObjectAction()
    {
        // マウス相当の位置を取得.
        if(0 < Input.touchCount)
        {
            // Only the first touch drives rotation.
            Touch t = Input.GetTouch(0);
            mCurrentTouchPosition = t.position;
        }

        switch(mTouchState)
        {
        case TouchState.Idle:
            // マウス相当のタッチがあれば移動の対象にする.
            if(0 < Input.touchCount)
            {
                mTouchState = TouchState.Began;
                // The object's rotation at touch start becomes the base that each drag rotation
                // builds on.
                mCurrentRotation = mLoadObject.transform.rotation;
            }
            break;
        case TouchState.Began:
            mTouchState = TouchState.Moved;
            break;
        case TouchState.Moved:
            // マウス相当のタッチがなくなれば移動の対象から外す.
            if(0 >= Input.touchCount)
            {
                // Ended lasts one frame before Idle, so a new touch can start only in the frame
                // after that.
                mTouchState = TouchState.Ended;
            }
            break;
        case TouchState.Ended:
            mTouchState = TouchState.Idle;
            break;
        }
    }

    private bool MobileCameraAction()
    {
        // With fewer than two touches the pinch ends, so the next pinch records a new start length
        // and FOV.
        if(2 > Input.touchCount)
        {
            mIsPinching = false;
            return false;
        }

        Touch t0 = Input.GetTouch(0);
        Touch t1 = Input.GetTouch(1);

        if(mIsPinching == false)
        {
            // The start length is a squared distance, like the current length below.
            mPinchStartLength = (t0.position - t1.position).sqrMagnitude;
            mPinchStartFOV = mMainCamera.fieldOfView;
        }

        float currentLength = (t0.position - t1.position).sqrMagnitude;
        mPinchRatio = currentLength / mPinchStartLength;
        // The ratio is of squared distances: spreading from 100 to 200 px gives 4, which inverts
        // to 0.25, so a start FOV of 60 becomes 15; the ratio is held to 0.1 to 5 and the FOV to
        // 10 to 170.
        mPinchRatio = Mathf.Clamp(1.0f / mPinchRatio, 0.1f, 5.0f);
        mMainCamera.fieldOfView = mPinchStartFOV * mPinchRatio;
        mMainCamera.fieldOfView = Mathf.Clamp(mMainCamera.fieldOfView, 10.0f, 170.0f);

        // Setting this after the first frame keeps the start values fixed for the rest of the
        // pinch.
        mIsPinching = true;

        return true;
    }

    private void AddCameraFOV(float delta)
    {
    }
}
