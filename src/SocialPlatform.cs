/*
 * Static facade over one platform instance: each public static method forwards to a protected
 * virtual Impl method on m_inst, whose defaults here are no-ops or fixed answers and which
 * NoahPlatform overrides. Init must run first, because it creates the instance, stores the
 * MonoBehaviour that runs purchase coroutines, sets the Apollo values and loads the saved alt id;
 * nearly every other static member uses m_inst without a null check. Purchases run as coroutines
 * that poll XeLib.Purchase state once per frame and report through EventDispatch events. Notice,
 * help and legal pages take their links from LanguageStrings and open them through LaunchWebView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using XeLib;

public class SocialPlatform
{
		/// <summary>
		/// Callback shapes shared with subclasses: close carries no data, play gets a table, notice
		/// count gets an int.
		/// </summary>
		public delegate void	CloseCallback();
		public delegate void	PlayCallback(Hashtable hashtable);
		public delegate void	RetrieveNoticeCountCallback(int count);
		/// <summary>
		/// Created once by Init and reused by later Init calls.
		/// </summary>
		public static	SocialPlatform	m_inst;	// インスタンスロール
	
		// Platform
		protected	string	m_id = "0";			// ログイン管理用
		protected 	bool 	m_loggedIn;			// ログインしたかどうかを管理する
		protected 	bool 	m_isGuest;			// ゲストログインかどうかを管理する
		protected 	string 	m_altId = string.Empty;		// Login画面で用いるパスワードのID
		public MonoBehaviour m_ownerBehaviour;	// Coroutine起動用の自分
		
		// Apollo ver.1.4系
		private int m_apolloPlatform = 2;
		/// <summary>
		/// Stays 0 unless InitApollo maps a known language to it.
		/// </summary>
		private int m_apolloLanguage;
		/// <summary>
		/// World name and device type are private and never assigned in this class, so their
		/// getters return 0.
		/// </summary>
		private int m_apolloWorldName;
		private int m_apolloDeviceType;
		/// <summary>
		/// Store and the second platform value keep their initial values; nothing in this class
		/// changes them.
		/// </summary>
		private int m_apolloStore = 2;
		private int m_apolloPlatform2 = 1;
		
		public SocialPlatform ()
		{
				m_loggedIn = false;
				m_isGuest = true;
		}

		// Prefs
		protected static	string	PREFS_KEY_LOGIN_ID = "Prefs_Login_ID";
		/// <summary>
		/// Calling Init again keeps the existing instance but replaces the owner, reruns InitImpl
		/// and InitApollo and reloads the alt id.
		/// </summary>
		public static	void	Init(MonoBehaviour owner)
		{
				if (m_inst == null) {
						m_inst = new NoahPlatform ();
				}
				m_inst.m_ownerBehaviour = owner;
				m_inst.InitImpl (owner);

				// Apollo
				m_inst.InitApollo ();

				// PlayerPrefs
				m_inst.m_altId = PlayerPrefs.GetString (PREFS_KEY_LOGIN_ID, string.Empty);
		}
		
		protected virtual	void	InitImpl(MonoBehaviour owner)
		{      
		}
		/// <summary>
		/// Does nothing once logged in; ClearLogin or ResetLogin lets Login run again.
		/// </summary>
		public static	void	Login()
		{
				if (m_inst.m_loggedIn) { return; }
				
				m_inst.LoginImpl ();
		}
		
		protected virtual	void	LoginImpl()
		{
				// The default login succeeds at once as a non-guest and raises SPLogin_Success
				// with false as its argument.
				m_isGuest = false;
				m_loggedIn = true;
				EventDispatch.GenerateEvent ("SPLogin_Success", false);
		}
		
		public static	void	SaveAltId(string altId, string userId)
		{
				m_inst.SaveAltIdImpl (altId, userId);
		}
		
		protected virtual void SaveAltIdImpl (string altId, string userId)
		{
				// Saved at once with PlayerPrefs.Save so that Init can load it under the same key
				// on the next start.
				m_altId = altId;

				PlayerPrefs.SetString (PREFS_KEY_LOGIN_ID, m_altId);
				PlayerPrefs.Save ();
		}
		
		public static void SetNickName (string nickname)
		{
				m_inst.SetNickNameImpl (nickname);
		}

		protected virtual void SetNickNameImpl (string nickname)
		{
		}

		public static void ShowBanner ()
		{
				m_inst.ShowBannerImpl ();
		}

		protected virtual void ShowBannerImpl ()
		{
		}
		
		public static void CloseBanner ()
		{
				m_inst.CloseBannerImpl ();
		}

		protected virtual void CloseBannerImpl ()
		{
		}

		public static bool IsShownBanner ()
		{
				return m_inst.IsShownBannerImpl ();
		}

		protected virtual bool IsShownBannerImpl ()
		{
				return false;
		}

		public static bool IsEnableOffer ()
		{
				return m_inst.IsEnableOfferImpl ();
		}

		protected virtual bool IsEnableOfferImpl ()
		{
				return false;
		}

		public static void ShowOffer ()
		{
				m_inst.ShowOfferImpl ();
		}

		protected virtual void ShowOfferImpl ()
		{
		}

		public static bool IsEnablePopup ()
		{
				return m_inst.IsEnablePopupImpl ();
		}

		protected virtual bool IsEnablePopupImpl ()
		{
				return true;
		}

		public static void OpenPopup (PlayCallback callback)
		{
				m_inst.OpenPopupImpl (callback);
		}

		/// <summary>
		/// The default popup answers synchronously with an empty table.
		/// </summary>
		protected virtual void OpenPopupImpl (PlayCallback callback)
		{
				Hashtable hashtable = new Hashtable ();
				callback (hashtable);
		}

		public static void RetrieveNoticeCount (RetrieveNoticeCountCallback callback)
		{
				m_inst.RetrieveNoticeCountImpl (callback);
		}
  
		/// <summary>
		/// The default reports zero notices synchronously.
		/// </summary>
		protected virtual void RetrieveNoticeCountImpl (RetrieveNoticeCountCallback callback)
		{
				callback (0);
		}
		
		public static void SetClosePopupCallback (CloseCallback callback)
		{
				m_inst.SetClosePopupCallbackImpl (callback);
		}
  
		/// <summary>
		/// The default runs the close callback at once instead of storing it.
		/// </summary>
		protected virtual void SetClosePopupCallbackImpl (CloseCallback callback)
		{
				if (callback != null) {
						callback ();
				}
		}
		
		// Purchase
		/// <summary>
		/// purchaseの終了処理
		/// </summary>
		public static void Final ()
		{
				m_inst.FinalImpl ();
		}
		
		protected virtual void FinalImpl ()
		{
		}
		
		/// <summary>
		/// Purchaseの初期化
		/// </summary>
		/// <param name="storeProductList">ストア商品リスト</param>
		public static void PurchaseInitialize (List<ServerRedStarItemState> storeProductList)
		{
				m_inst.PurchaseInitializeImpl (storeProductList);
		}
	
		protected virtual void PurchaseInitializeImpl (List<ServerRedStarItemState> storeProductList)
		{
				// Needs the owner set by Init; the coroutine stops if that behaviour's GameObject
				// is destroyed or deactivated.
				m_ownerBehaviour.StartCoroutine (DoPurchaseInitialize (storeProductList));
		}
	
		/// <summary>
		/// Purchaseの開放
		/// </summary>
		public static void PurchaseRelease ()
		{
				m_inst.PurchaseReleaseImpl ();
		}
		
		protected virtual void PurchaseReleaseImpl ()
		{
				XeLib.Purchase.Release ();
		}
	
		/// <summary>
		/// Receiptのデリゲート登録
		/// Receiptチェックをかけない場合(レギュレーションver.1.0)に使用
		/// </summary>
		/// <param name="sender">レシートを送るための処理</param>
		/// <param name="watcher">レシートを監視する処理</param>
		/// <param name="consumeChecker">レシートを消化する処理</param>
		public static void SetReceiptDelegate (Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
				m_inst.SetReceiptDelegateImpl (sender, watcher, consumeChecker);
		}

		/// <summary>
		/// Receiptのデリゲート登録
		/// Receiptチェックをかける場合(レギュレーションver.1.1以降)に使用
		/// </summary>
		/// <param name="sendChecker">レシートの送信をしていいか確認をするための処理</param>
		/// <param name="sender">レシートを送るための処理</param>
		/// <param name="watcher">レシートを監視する処理</param>
		/// <param name="consumeChecker">レシートを消化する処理</param>
		public static void SetReceiptDelegate (Func<PurchaseReceipt, bool> sendChecker, Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
				m_inst.SetReceiptDelegateImpl (sendChecker, sender, watcher, consumeChecker);
		}

		protected virtual void SetReceiptDelegateImpl (Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
				XeLib.Purchase.SetReceiptDelegate (sender, watcher, consumeChecker);
		}

		protected virtual void SetReceiptDelegateImpl (Func<PurchaseReceipt, bool> sendChecker, Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
				XeLib.Purchase.SetReceiptDelegate (sendChecker, sender, watcher, consumeChecker);
		}

		/// <summary>
		/// Purchaseによる購入処理
		/// </summary>
		/// <param name="storeProductId">ストア商品ID</param>
		public static void Purchase (string storeProductId)
		{
				m_inst.PurchaseImpl (storeProductId);
		}
		/// <summary>
		/// The outcome arrives later as a PurchaseComplete event carrying the product id, final
		/// state and error code.
		/// </summary>
		protected virtual void PurchaseImpl (string storeProductId)
		{
				m_ownerBehaviour.StartCoroutine (DoPurchase (storeProductId));
		}
		
		/// <summary>
		/// WebViewを起動する
		/// </summary>
		/// <param name="url"> 起動したいページのURL </param>
		/// <returns> true=起動できた / false=失敗した </returns>
		public static bool LaunchWebView (string url)
		{
				return m_inst.LaunchWebViewImpl (url);
		}
		
		protected virtual bool LaunchWebViewImpl (string url)
		{
				return false;
		}
		
		/// <summary>
		/// WebViewが開かれてるかどうか
		/// </summary>
		public static bool IsShowWebView ()
		{
				return m_inst.IsShowWebViewImpl ();
		}
		
		protected virtual bool IsShowWebViewImpl ()
		{
				return false;
		}
		
		/// <summary>
		/// NOTICE
		/// </summary>
		public static void ShowNotice ()
		{
				m_inst.ShowNoticeImpl ();
		}
		
		protected virtual	void ShowNoticeImpl ()
		{
				string board_url = LanguageStrings.First.GetString ("LINK_NEWS");
				// The result of LaunchWebView is ignored; with the base LaunchWebViewImpl it is
				// false and nothing opens.
				LaunchWebView (board_url);
		}
	
		/// <summary>
		/// Help
		/// </summary>
		public static void ShowHelp ()
		{
				m_inst.ShowHelpImpl ();
		}
		
		protected virtual	void ShowHelpImpl ()
		{
				string help_url = LanguageStrings.First.GetString ("LINK_TOP");
				LaunchWebView (help_url);
		}
	
		/// <summary>
		/// SikinHo
		/// </summary>
		public static void ShowSikin ()
		{
				m_inst.ShowSikinImpl ();
		}
		
		protected virtual	void ShowSikinImpl ()
		{
				string sikin_url = LanguageStrings.First.GetString ("LINK_LEGAL1");
				LaunchWebView (sikin_url);
		}
		
		/// <summary>
		/// EbizRule
		/// </summary>
		public static void ShowEbizRule ()
		{
				m_inst.ShowEbizRuleImpl ();
		}
		
		protected virtual	void ShowEbizRuleImpl ()
		{
				string ebiz_url = LanguageStrings.First.GetString ("LINK_EBIZ_RULES");
				LaunchWebView (ebiz_url);
		}
		
		/// <summary>
		/// Stays "0" unless a subclass login assigns an id.
		/// </summary>
		public static string Id { get { return m_inst.m_id; } }
		public static string AltId { get { return m_inst.m_altId; } }
		
		public static bool IsLoggedIn { get { return m_inst.m_loggedIn; } }
		
		public static bool IsInit {
				get {
						// The only static member here that checks the instance for null, so it can
						// be called before Init.
						return m_inst == null ? false : true;
				}
		}
		
		public static void ClearLogin ()
		{
				m_inst.m_loggedIn = false;
		}
		
		public static void ResetLogin ()
		{
				ClearLogin ();
				// Unlike ClearLogin, this also resets MenuServerLogin.
				MenuServerLogin.Reset();
		}
		
		public static bool IsGuest { get { return m_inst.m_isGuest; } }
	
		private static MonoBehaviour OwnerBehaviour { get { return m_inst.m_ownerBehaviour; } }
	
		// Release
		protected IEnumerator DoPurchaseInitialize (List<ServerRedStarItemState> storeProductList)
		{
				// Routes through the instance's virtual so a subclass can replace the coroutine
				// body.
				return m_inst.DoPurchaseInitializeImpl (storeProductList);
		}
	
		protected virtual IEnumerator DoPurchaseInitializeImpl (List<ServerRedStarItemState> storeProductList)
		{
				// RELEASE and APPLICATION share one licence key and every other server type gets
				// the other; the key is set before Initialize is called.
				switch (Belletra.Env.actionServerType) {
				case Belletra.Env.ActionServerType.RELEASE:
				case Belletra.Env.ActionServerType.APPLICATION:
						XeLib.Purchase.licenceKey = "YOUR_RELEASE_LICENSE_KEY";
						break;
				default:
						XeLib.Purchase.licenceKey = "YOUR_DEVELOPMENT_LICENSE_KEY";
						break;
				}
				
				//ストア初期化
				XeLib.Purchase.Initialize ();
				//初期化が終わるまで待機
				do {
						//初期化失敗した場合は、終了する
						if (XeLib.Purchase.state == PurchaseState.Failed) {			
								// Failure is checked before each frame wait; on failure the error
								// code is sent and the product list is left unchanged.
								EventDispatch.GenerateEvent ("PurchaseInitializeFailed", XeLib.Purchase.errorCode);
								yield break;
						}
						yield return null;
				} while (XeLib.Purchase.isInitialized == false);
				//ストア商品情報からストアProductIDの配列を作成
				string[] storeProductArray = new string[storeProductList.Count];
				// Product ids are copied in list order, so the request array lines up with the
				// list.
				for (int i = 0; i < storeProductList.Count; i++) {
						storeProductArray  [i] = storeProductList [i].m_productId;
				}
		
				//商品情報取得リクエスト
				XeLib.Purchase.RequestProductInfo (storeProductArray);
		
				//商品情報取得待ち
				do {
						// Unlike the initialization wait, this loop checks no failure state and
						// ends only when the state reaches GotProductList.
						yield return null;
				} while (XeLib.Purchase.state != PurchaseState.GotProductList);
		
				//商品情報が取得できなかった商品をストア商品リストから削除する
				List<ServerRedStarItemState> removeList = new List<ServerRedStarItemState> ();
				// Items to drop are collected first and removed afterwards so the indexed loop
				// does not skip entries while the list shrinks.
				for (int i = 0; i < storeProductList.Count; i++) {
						ServerRedStarItemState storeProduct = storeProductList [i];
						PurchaseProductInfo info			= XeLib.Purchase.GetProductInfo (storeProduct.m_productId);
						if (info == null) {	//商品情報が取得できなかったのストア商品リストから除外
								removeList.Add (storeProduct);
						} else {			//商品IDから商品情報を取得してストア商品に詰める
								// Found items are filled in place, so the caller's list and its
								// objects are changed by this coroutine.
								storeProduct.m_title	 = info.title;
								storeProduct.m_priceDisp = info.price;
						}
				}
				//ストア商品リストから購入候補から外したストア商品を除外する
				for (int i = 0; i < removeList.Count; i++) {
						storeProductList.Remove (removeList [i]);
				}
		
				//初期化完了イベント発行
				EventDispatch.GenerateEvent ("PurchaseInitializeComplete", new object[] { storeProductList, storeProductList.Count});
		}
		
		/// <summary>
		/// 購入コルーチン
		/// </summary>
		/// <param name="storeProductId">ストア商品ID</param>
		protected IEnumerator DoPurchase (string storeProductId)
		{
				return m_inst.DoPurchaseImpl (storeProductId);
		}
	
		protected virtual IEnumerator DoPurchaseImpl (string storeProductId)
		{
				//ストア商品購入
				XeLib.Purchase.Payment (storeProductId);
		
				//購入が終わるまで待機
				do {
						// Waits frame by frame until the state is Purchased, Canceled or Failed.
						yield return null;
				} while(XeLib.Purchase.state != PurchaseState.Purchased && XeLib.Purchase.state != PurchaseState.Canceled && XeLib.Purchase.state != PurchaseState.Failed);

				// 送信待ちのレシートが残っているのであれば、
				// 消費されたかどうかの処理を送信結果が戻るまで待機
				do {
						// The do-while yields at least one more frame even if no receipt is
						// pending, then waits until no unsent receipt remains.
						yield return null;
				} while(XeLib.Purchase.IsExistUnsentReceipt ());

				//購入終了イベント発行(商品ID、状態、エラーコード)
				EventDispatch.GenerateEvent ("PurchaseComplete", new object[] {storeProductId, XeLib.Purchase.state, XeLib.Purchase.errorCode});
		}
	
		public void InitApollo ()
		{
				// Platform is set to 2 here as well as by its initializer.
				m_apolloPlatform = 2;
				
				// Apolloの言語に変換
				Language.ID language = Language.GetLanguage ();
				// English maps to 1, Japanese to 0 and Spanish to 7; any other language leaves the
				// previous value, 0 on the first call.
				switch (language) {
				case Language.ID.English:	// English
						m_apolloLanguage = 1;
						break;
				case Language.ID.Japanese:	// Japanese
						m_apolloLanguage = 0;
						break;
				case Language.ID.Spanish:	// Spanish
						m_apolloLanguage = 7;
						break;
				}
		}

		public static int GetApolloPlatform ()
		{
				return m_inst.m_apolloPlatform;
		}
		
		public static int GetApolloLanguage ()
		{
				return m_inst.m_apolloLanguage;
		}
		
		public static int GetApolloWorldName ()
		{
				return m_inst.m_apolloWorldName;
		}
		
		public static int GetApolloDeviceType ()
		{
				return m_inst.m_apolloDeviceType;
		}
		
		public static int GetApolloStore ()
		{
				return m_inst.m_apolloStore;
		}
		
		public static int GetApolloPlatform2 ()
		{
				return m_inst.m_apolloPlatform2;
		}
}
