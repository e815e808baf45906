/*
 * Shows one invite-reward row: the invited count as label text, the reward amount on one of five
 * digit objects picked by its size, a completion marker, and a reward picture fetched by id
 * through a reference-counted load. Setup runs the five Setup steps in order, and the load
 * callbacks later put the texture on either the chao or the item widget, chosen by the id type.
 * Clear releases the load reference and turns the digits and marker off so the row can be set up
 * again.
 */
using UnityEngine;

public class InviteIncentiveItem : MonoBehaviour {
	[SerializeField] GameObject		mDigit_1;
	[SerializeField] GameObject		mDigit_2;
	[SerializeField] GameObject		mDigit_3;
	[SerializeField] GameObject		mDigit_4;
	[SerializeField] GameObject		mDigit_5;

	[SerializeField] UISprite		mUiComplete;
	[SerializeField] UITexture		mUiChao;
	[SerializeField] UITexture		mUiItem;
	[SerializeField] UILabel		mUiNumber;

	// === Member Variables ===
	bool							mLoading = false;
	bool							mLoaded = false;

	// === Properties ===
	public int persons { get; private set; }
	public int incentiveId { get; private set; }
	public int numIncentive { get; private set; }
	public int additionalValue_1 { get; private set; }
	public int additionalValue_2 { get; private set; }
	public bool isComplete { get; private set; }

	/// <summary>
	/// Write-only; shows or hides the whole row's GameObject.
	/// </summary>
	public bool Enable
	{
		set
		{
			gameObject.SetActive(value);
		}
	}

	// === Functions ===
	public void Setup(int number, int incentiveId, int incentiveNum, int additionalValue_1, int additionalValue_2, bool isComplete)
	{
		// 招待人数
		SetupInviteNumber(number);

		// 特典id
		SetupIncentiveItem(incentiveId);

		// 特典の数
		SetupIncentiveNum(incentiveNum);

		// 特典情報(特典毎に意味は違う)
		SetupAdditionalValue(additionalValue_1, additionalValue_2);

		// もらえたかどうか
		SetupIncentiveComplete(isComplete);
	}

	public void Clear()
	{
		// An id of 0 means no load was requested, so nothing is released.
		if( 0 != incentiveId )
		{
			// The setup's load holds a reference to the id, whether the picture came or not.
			Belletra.DLCManager.UnloadWithRefCnt( incentiveId );
		}

		// SetupIncentiveNum only turns a digit object on, so all five must be turned off here
		// before the row is reused.
		mDigit_1.SetActive( false );
		mDigit_2.SetActive( false );
		mDigit_3.SetActive( false );
		mDigit_4.SetActive( false );
		mDigit_5.SetActive( false );

		mUiComplete.gameObject.SetActive( false );

		persons = 0;
		incentiveId = 0;
		numIncentive = 0;
		additionalValue_1 = 0;
		additionalValue_2 = 0;
		isComplete = false;
		mLoaded = false;
	}

	// Update is called once per frame
	void Update () {
	
	}



	// 招待人数
	public void SetupInviteNumber(int number)
	{
		persons = number;
		mUiNumber.text = number.ToString();

	}

	// 特典ID
	public void SetupIncentiveItem(int incentiveId)
	{
		this.incentiveId = incentiveId;

		// A successful load sets mLoaded, and only Clear or a failure resets it, so showing a new
		// id needs Clear first.
		if( !mLoaded && !mLoading )
		{
			// ロードが来てない、ロード中かじゃなかったらload
			Belletra.DLCManager.LoadWithRefCnt( incentiveId, DidDownloadSuccess, DidDownloadFailure );
		}
	}

	// 特典の数
	public void SetupIncentiveNum(int incentiveNum)
	{
		numIncentive = incentiveNum;
		DigitProperties Digit;

		// The object is picked by the number of digits: 7 uses mDigit_1, 45 uses mDigit_2 and
		// 12000 uses mDigit_5. A negative count is below 10, so it lands on mDigit_1.
		if( 10 > incentiveNum )
		{
			mDigit_1.SetActive( true );
			Digit = mDigit_1.GetComponent<DigitProperties>(); 
		}
		else
		if( 100 > incentiveNum )
		{
			mDigit_2.SetActive( true );
			Digit = mDigit_2.GetComponent<DigitProperties>();
		}
		else
		if( 1000 > incentiveNum )
		{
			mDigit_3.SetActive( true );
			Digit = mDigit_3.GetComponent<DigitProperties>();
		}
		else
		if( 10000 > incentiveNum )
		{
			mDigit_4.SetActive( true );
			Digit = mDigit_4.GetComponent<DigitProperties>();
		}
		else
		{
			mDigit_5.SetActive( true );
			Digit = mDigit_5.GetComponent<DigitProperties>();
		}

		Digit.Value = incentiveNum;
	}

	// 特典の情報(意味は特典毎に違う）
	public void SetupAdditionalValue(int additionalValue_1, int additionalValue_2)
	{
		this.additionalValue_1 = additionalValue_1;
		this.additionalValue_2 = additionalValue_2;
	}

	// 特典が終了しているかどうか
	public void SetupIncentiveComplete(bool isComplete)
	{
		this.isComplete = isComplete;
		mUiComplete.gameObject.SetActive( isComplete );
	}


	// 詳細ボタンが押された
	public void SetupIncentiveDialog()
	{
		
		// Builds the acquired message from the stored id and count, then opens a reward popup
		// whose OK and close handlers do nothing and whose back button is hidden.
		int incentiveId_buf = incentiveId;		// 特典ID
		int numIncentive_buf = numIncentive;    // 特典の数
		
		var message_buff = Belletra.DataMediator.MakeAcquiredMessage(incentiveId_buf, numIncentive_buf);   //ボーナスメッセージの作成(リワードから先に受け取った場合も正しく作れるように)
		
		var popupReward = PopupBase.Create<PopupReward>(DialogStack.Type.RewardPopup);
		popupReward.SetContent(incentiveId_buf, message_buff, numIncentive_buf);
		popupReward.TriggerOkButton = popupReward.TriggerCloseButton = () => {};	// 「OK」「close」ボタンが押せないようにしておく
		popupReward.VisibleBackButton = false;
		
		var trigger = DialogStack.GetDialogTrigger(DialogStack.Type.RewardPopup);
	}


	/// <summary>
	/// アセット取得成功イベント
	/// </summary>
	/// <param name="result"></param>
	private void DidDownloadSuccess( Belletra.AssetBundleResult result )
	{
		// An early return leaves mLoaded false, so a later SetupIncentiveItem can request the load
		// again.
		if( null == result )
		{
			return;
		}

		if( null == result.Texture )
		{
			return;
		}

		if( null == mUiChao )
		{
			return;
		}

		if( null == mUiItem )
		{
			return;
		}

		mLoaded = true;
		mLoading = false;

		// 特典のIDを取得
		int idType_buf = Belletra.Constants.GetIdType(incentiveId);
						
		// もし、特典IDの種別判別番号が「40」だったら
		if(idType_buf == Belletra.Constants.ID_TYPE_CHAO)
		{
			//テクスチャを chaoUi のオブジェクトにセット
			mUiItem.enabled = false;
			// Only one of the two widgets is enabled at a time, chosen by the id type.
			mUiChao.enabled = true;

			mUiChao.mainTexture = result.Texture;
		}
		else
		{

			// chaoUiはOFFにして、IncentiveItemを有効化
			mUiChao.enabled = false;
			mUiItem.enabled = true;

			// アセットバンドル取得成功
			mUiItem.mainTexture = result.Texture;
		}

	}

	/// <summary>
	/// アセット取得失敗イベント
	/// </summary>
	/// <param name="result"></param>
	private void DidDownloadFailure( Belletra.AssetBundleResult result )
	{
		// Hides both pictures and clears the flags, so the next SetupIncentiveItem retries the
		// load.
		mLoaded = false;
		mLoading = false;

		mUiChao.enabled = false;
		mUiItem.enabled = false;
	}


}
