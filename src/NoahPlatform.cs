/*
 * SocialPlatform subclass that routes login, identity, nickname, banner, offer and popup requests
 * to the Noah and NoahParty plugins, mostly through the NoahPartyHandler and NoahHandler
 * singletons. Callbacks for the popup, notice count and close events are kept in fields and
 * invoked from private wrapper methods that are handed to the plugin side, so only the latest
 * callback of each kind is remembered. Offer and popup report disabled when the action server type
 * is APPLICATION. The user id stored by SaveAltIdImpl is reused when showing the offer.
 */
using UnityEngine;
using System.Collections;
using XeLib;

public class NoahPlatform : SocialPlatform
{
		/// <summary>
		/// Banner sizes are fetched on the first ShowBannerImpl; a standard width of zero means
		/// they have not been fetched yet.
		/// </summary>
		Vector2 m_bannerSizeStandard = Vector2.zero;
		Vector2 m_bannerSizeStandard2x = Vector2.zero;
		PlayCallback m_popupCallback = null;
		RetrieveNoticeCountCallback m_retrieveNoticeCountCallback = null;
		CloseCallback m_closeCallback = null;
		string m_userId = string.Empty;
		
		protected override void LoginImpl ()
		{    
				// A null id keeps the previous m_id ("0" by default); base.LoginImpl then marks
				// the login done and raises the success event.
				string id = NoahUnity.Noah.Instance.GetNoahID ();
    
				if (id != null) {
						this.m_id = id;
				}
    
				base.LoginImpl ();
		}
		
		protected override void SaveAltIdImpl (string altId, string userId)
		{
				base.SaveAltIdImpl (altId, userId);
				
				// The base call stores and saves altId even when userId is null; only a non-null
				// userId is pushed to the plugins and kept for the offer.
				if (userId != null) {
						this.m_userId = userId;
						
						NoahUnity.Noah.Instance.SetGUID (userId);
						NoahHandler.Instance.UserId = userId;
						NoahPartyHandler.Instance.SetGUID (userId);
				}
		}
		
		protected override void SetNickNameImpl (string nickname)
		{
				NoahPartyHandler.Instance.SetGameUserName (nickname);
		}
		
		protected override void ShowBannerImpl ()
		{
				// Sizes and the banner effect are requested only while the cached standard width
				// is not positive, so a zero-size answer makes this repeat on each call.
				if (m_bannerSizeStandard.x <= 0f) {
						m_bannerSizeStandard = NoahUnity.Noah.Instance.GetBannerSize (NoahUnity.Noah.BannerSize.STANDARD);
						m_bannerSizeStandard2x = NoahUnity.Noah.Instance.GetBannerSize (NoahUnity.Noah.BannerSize.STANDARD2X);
						NoahUnity.Noah.Instance.SetBannerEffect (NoahUnity.Noah.BannerEffect.WAVING);
				}
				
				float x = 0f;
				NoahUnity.Noah.BannerSize size;
				float screenWidth = Screen.width;
				// Example: with standard width 320 and 2x width 640, a 600-wide screen picks
				// STANDARD at x = (600-320)*0.5 = 140, and a 640-wide screen picks STANDARD2X at x
				// = 0.
				if (screenWidth < m_bannerSizeStandard2x.x) {
						size = NoahUnity.Noah.BannerSize.STANDARD;
						x = (screenWidth - m_bannerSizeStandard.x) * 0.5f;
				} else {
						size = NoahUnity.Noah.BannerSize.STANDARD2X;
						x = (screenWidth - m_bannerSizeStandard2x.x) * 0.5f;
				}
				
				// The shown flag is reset before showing; IsShownBannerImpl reads it from
				// NoahHandler, so it turns true only if NoahHandler sets it afterwards.
				NoahHandler.Instance.IsOpenBanner = false;
				NoahUnity.Noah.Instance.ShowBannerView (size, x, 0f);
		}
		
		protected override void CloseBannerImpl ()
		{
				NoahUnity.Noah.Instance.CloseBanner ();
		}
		
		protected override bool IsShownBannerImpl ()
		{
				return NoahHandler.Instance.IsOpenBanner;
		}
		
		protected override bool IsEnableOfferImpl ()
		{
				// The plugin's offer flag is read even when the environment check below overrides
				// it.
				bool result = NoahUnity.Noah.Instance.GetOfferFlag ();
    
				// 申請者バージョンには、Offerは提供しない
				if (Belletra.Env.actionServerType == Belletra.Env.ActionServerType.APPLICATION) {
						return false;
				}
    
				return result;
		}
  
		protected override void ShowOfferImpl ()
		{
				NoahUnity.Noah.Instance.Offer (this.m_userId, NoahUnity.Noah.Orientation.FULL);
		}

		protected override bool IsEnablePopupImpl ()
		{
				// 申請者バージョンには、Popupは提供しない
				if (Belletra.Env.actionServerType == Belletra.Env.ActionServerType.APPLICATION) {
						return false;
				}

				bool result = NoahUnity.NoahParty.Instance.IsReady ();
				return result;
		}
		
		protected override void OpenPopupImpl (SocialPlatform.PlayCallback callback)
		{
				// Only the most recent caller callback is kept; PlayCallbackInner forwards the
				// plugin's table to it.
				m_popupCallback = callback;			
				NoahPartyHandler.Instance.ShowNoahPartyView (PlayCallbackInner);
		}
		
		private void PlayCallbackInner (Hashtable hashtable)
		{
				if (m_popupCallback != null) {
						m_popupCallback (hashtable);
				}
		}
		
		protected override void RetrieveNoticeCountImpl (RetrieveNoticeCountCallback callback)
		{
				m_retrieveNoticeCountCallback = callback;
				NoahPartyHandler.Instance.RetrieveNoticeCount (RetrieveNoticeCountCallbackInner);
		}
		
		private void RetrieveNoticeCountCallbackInner (Hashtable hashtable)
		{
				if (m_retrieveNoticeCountCallback != null) {
						int count = 0;
						// A missing "count" key gives 0; the stored value is unboxed as double and
						// truncated, so 3.0 becomes 3, and a value boxed as any other type throws
						// InvalidCastException.
						if (hashtable.Contains ("count")) {
								double countDouble = (double)hashtable ["count"];
								count = (int)countDouble;
						}
						m_retrieveNoticeCountCallback (count);
				} 
		}
  
		protected override void SetClosePopupCallbackImpl (CloseCallback callback)
		{
				m_closeCallback = callback;
				// Replaces whatever close callback the plugin held with the wrapper, which then
				// calls the caller's stored callback.
				NoahUnity.NoahParty.Instance.closeCallback = this.CloseCallbackInner;
		}
  
		private void CloseCallbackInner ()
		{
				if (m_closeCallback != null) {
						m_closeCallback ();
				}
		}
}
