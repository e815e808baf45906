// Ad and sign-in SDK stand-in (NoahUnity): the ad SDK. It shows no banner or offer and has no
// server: each call answers through NoahHandler's callbacks from the stand-in's own state.
using System;
using UnityEngine;

namespace NoahUnity
{
	/// <summary>
	/// The ad SDK: connection, user id, banners and offers.
	/// </summary>
	public class Noah
	{
		/// <summary>
		/// The result codes of the answers.
		/// </summary>
		public enum ResultState
		{
			UNKWOWN = -1,
			OK = 0,
			NG_INVALID,
			NG_ALLREADY,
			NG_OVERFLOW,
			NG_BALANCE,
			NG_TRIAL,
			NG_TIMEOUT,
			NG_NETWORK,
		}

		/// <summary>
		/// Banner sizes; STANDARD is the 320x50 banner and STANDARD2X the 640x100 one.
		/// </summary>
		public enum BannerSize
		{
			SIZE_320x50,
			SIZE_640x100,
			STANDARD = SIZE_320x50,
			STANDARD2X = SIZE_640x100,
		}

		/// <summary>
		/// How a banner moves.
		/// </summary>
		public enum BannerEffect
		{
			NONE,
			WAVING,
		}

		/// <summary>
		/// How an offer is laid out.
		/// </summary>
		public enum Orientation
		{
			FULL,
			OTHER_INTENT_GAME,
		}

		private static Noah s_instance = null;

		private string m_noahId = Guid.NewGuid().ToString("N");
		private bool m_isConnected = false;

		/// <summary>
		/// The one SDK object.
		/// </summary>
		public static Noah Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new Noah();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// The result for a code; UNKWOWN for a code it does not know.
		/// </summary>
		public static ResultState ConvertResultState(int code)
		{
			if (Enum.IsDefined(typeof(ResultState), code))
			{
				return (ResultState)code;
			}
			return ResultState.UNKWOWN;
		}

		/// <summary>
		/// The stand-in writes no log, so the mode changes nothing.
		/// </summary>
		public void SetDebugMode(bool isDebug)
		{
		}

		/// <summary>
		/// Connects; answers OnConnect with OK, or NG_ALLREADY while already connected.
		/// </summary>
		public void Connect(string consumerKey, string secretKey, string actionId)
		{
			if (m_isConnected)
			{
				Answer(nameof(NoahHandlerInterface.OnConnect), ResultState.NG_ALLREADY);
				return;
			}
			m_isConnected = true;
			Answer(nameof(NoahHandlerInterface.OnConnect), ResultState.OK);
		}

		/// <summary>
		/// Pauses the SDK; the stand-in has nothing running.
		/// </summary>
		public void Suspend()
		{
		}

		/// <summary>
		/// Resumes the SDK; the stand-in has nothing running.
		/// </summary>
		public void Resume()
		{
		}

		/// <summary>
		/// Ends the connection.
		/// </summary>
		public void Close()
		{
			m_isConnected = false;
		}

		/// <summary>
		/// Commits an action; answers OnCommit with OK.
		/// </summary>
		public void Commit(string actionId)
		{
			Answer(nameof(NoahHandlerInterface.OnCommit), ResultState.OK);
		}

		/// <summary>
		/// Sets the game's user id; answers OnGUID with OK.
		/// </summary>
		public void SetGUID(string guid)
		{
			Answer(nameof(NoahHandlerInterface.OnGUID), ResultState.OK);
		}

		/// <summary>
		/// This run's Noah id.
		/// </summary>
		public string GetNoahID()
		{
			return m_noahId;
		}

		/// <summary>
		/// The size in pixels of a banner.
		/// </summary>
		public Vector2 GetBannerSize(BannerSize size)
		{
			if (size == BannerSize.SIZE_640x100)
			{
				return new Vector2(640f, 100f);
			}
			return new Vector2(320f, 50f);
		}

		/// <summary>
		/// Sets the banner's effect; no banner is shown, so nothing changes.
		/// </summary>
		public void SetBannerEffect(BannerEffect effect)
		{
		}

		/// <summary>
		/// Asks for a banner. None is shown: answers OnBannerView with NG_TIMEOUT, which the handler
		/// reads as closed.
		/// </summary>
		public void ShowBannerView(BannerSize size, float x, float y)
		{
			Answer(nameof(NoahHandlerInterface.OnBannerView), ResultState.NG_TIMEOUT);
		}

		/// <summary>
		/// Closes the banner; none is shown.
		/// </summary>
		public void CloseBanner()
		{
		}

		/// <summary>
		/// False: the stand-in has no offers.
		/// </summary>
		public bool GetOfferFlag()
		{
			return false;
		}

		/// <summary>
		/// Asks for the offer view. None is shown: answers OnOffer with NG_TIMEOUT.
		/// </summary>
		public void Offer(string userId, Orientation orientation)
		{
			Answer(nameof(NoahHandlerInterface.OnOffer), ResultState.NG_TIMEOUT);
		}

		private void Answer(string method, ResultState result)
		{
			HandlerMessage.Send(HandlerMessage.NOAH_HANDLER, method, HandlerMessage.Json("result", (int)result));
		}
	}
}
