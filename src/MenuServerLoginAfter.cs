/*
 * Runs the steps that follow login when StartAfterLoginFlow arrives. A coroutine chain,
 * AgreementFlow then TakeOverFlow, shows popups and waits on their callbacks. Server requests set
 * m_isSend, and the matching success events clear it. Failures raise ErrorAfterLoginFlow. Finish
 * raises FinishAfterLoginFlow, telling MenuServerLogin whether to log in again.
 */
using UnityEngine;
using System.Collections;

public class MenuServerLoginAfter : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key set to 1 while an NG-word check runs and back to 0 after it, so a check cut
	/// short runs again on the next login.
	/// </summary>
	const string PREF_NGWORD_CHECKING = "Pref_NGWord_Check";
	private static string[] m_interests = new string[]
	{
		"ServerChkAgreementNotice_Succeeded",
		"ServerChkAgreementNotice_Failed",
		"ServerSetNickname_Succeeded",
		"ServerSetNickname_Failed",
		"ServerAccountTransfer_Failed",
	};
	
	bool m_isBusy;
	/// <summary>
	/// Set before a server request and cleared by its success event; the coroutines poll it, so a
	/// failure leaves them waiting until a reset stops them.
	/// </summary>
	bool m_isSend;

	void RegisterInterests()
	{
		EventDispatch.RegisterInterest(m_interests, this);
	}
	
	void UnregisterInterests()
	{
		EventDispatch.UnregisterInterest(m_interests, this);
	}

	void Start() 
    {
		// These two stay registered for the object's lifetime; the rest are registered only while
		// a flow is busy.
		EventDispatch.RegisterInterest("ResetAfterLoginFlow", this);
		EventDispatch.RegisterInterest("StartAfterLoginFlow", this);
    }

	void Event_ResetAfterLoginFlow()
	{
		// Stops a flow even mid-popup, so the next StartAfterLoginFlow can begin anew.
		StopAllCoroutines();
		m_isBusy = false;
	}

	void Event_StartAfterLoginFlow()
	{
		if (!m_isBusy)
		{
			RegisterInterests();
			m_isBusy = true;
			StartCoroutine(AgreementFlow());
		}
	}

	void Finish(bool isRequestLogin)
	{
		MenuBootLoadText.Pause(false);
		UnregisterInterests();
		m_isBusy = false;
		EventDispatch.GenerateEvent("FinishAfterLoginFlow", isRequestLogin);
	}

	IEnumerator AgreementFlow()
	{
		if (ServerInterface.LoginState.m_agreementFlg)
		{
	        MenuBootLoadText.Pause(true);
			yield return StartCoroutine(MenuServerLogin.CloseWindow());

			bool isAgreement;
			bool isOpen;
			// Repeats the agreement popup until the player agrees; each refusal shows a not-agreed
			// message first.
			while (true)
			{
				isAgreement = false;
				isOpen = true;
				PopupAgreement popupAgree = PopupBase.Create<PopupAgreement>(DialogStack.Type.Agreement);
				popupAgree.TriggerAgreementButton = (isAgree) => { isAgreement = isAgree; };
				popupAgree.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen)
				{
					yield return null;
				}

				if (isAgreement)
				{
					break;
				}
				isOpen = true;
				PopupMessage popupMessage = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
				popupMessage.SetOkContent(LanguageStrings.First.GetString("POPUP_NOT_AGREEMENT"));
				popupMessage.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen)
				{
					yield return null;
				}
			}

			m_isSend = true;
			EventDispatch.GenerateEvent("ServerChkAgreementNotice");
			while (m_isSend)
			{
				yield return null;
			}
			// The flag is cleared only after the server has acknowledged the agreement.
			ServerInterface.LoginState.m_agreementFlg = false;
		}

		// Started as a separate coroutine rather than awaited; AgreementFlow ends here.
		StartCoroutine(TakeOverFlow());
	}

	IEnumerator TakeOverFlow()
	{
		bool isNGWordChecking = PlayerPrefs.GetInt(PREF_NGWORD_CHECKING, 0) == 1;
		if (ServerInterface.LoginState.IsFirstPlay)
		{
			MenuBootLoadText.Pause(true);
			yield return StartCoroutine(MenuServerLogin.CloseWindow());

			bool isBack = false;
			string loginId = string.Empty;
			// The takeover popup is followed by name entry or code entry. Closing either entry
			// with its close button sets isBack and returns to the takeover popup.
			do
			{
				isBack = false;
				bool isOpen = true;
				bool isTakeOver = false;
				PopupTakeOver popupTo = PopupBase.Create<PopupTakeOver>(DialogStack.Type.TakeOver);
				popupTo.TriggerTakeOverButton = () => { isTakeOver = true; };
				popupTo.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen)
				{
					yield return null;
				}

				if (!isTakeOver)
				{
					isOpen = true;
					PopupNameEntry popupNE = PopupBase.Create<PopupNameEntry>(DialogStack.Type.NameEntry);
					popupNE.SetContent(ServerInterface.LoginState.m_nickName);
					popupNE.TriggerCloseButton = () => { isBack = true; };
					popupNE.EntrySucceeded = () => { isBack = false; };
					popupNE.TriggerOnHidden = () => { isOpen = false; };
					while (isOpen)
					{
						yield return null;
					}
				}
				else
				{
					isOpen = true;
					PopupCodeEntry popupCE = PopupBase.Create<PopupCodeEntry>(DialogStack.Type.CodeEntry);
					popupCE.SetContent();
					popupCE.TriggerCloseButton = () => { isBack = true; };
					popupCE.EntrySucceeded = () => { loginId = popupCE.loginId; isBack = false; };
					popupCE.TriggerOnHidden = () => { isOpen = false; };
					while (isOpen)
					{
						yield return null;
					}
				}
			} while (isBack);

			// Only a successful code entry fills loginId. The alternate id is saved, and
			// Finish(true) asks for a new server login, skipping the nickname steps.
			if (loginId != string.Empty)
			{
				SocialPlatform.SaveAltId(loginId, null);
				bool isOpen = true;
				PopupMessage popupMessage = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
				string content = LanguageStrings.First.GetString("TRANSFER_PASSWORD_SUCCESS");
				popupMessage.SetOkContent(content);
				popupMessage.TriggerOnHidden = () => { isOpen = false; };
				while (isOpen)
				{
					yield return null;
				}
				Finish(true);
				yield break;
			}
		}
		else if (isNGWordChecking | Belletra.NGWordManager.Instance.IsUpdate())
		{
			PlayerPrefs.SetInt(PREF_NGWORD_CHECKING, 1);
			PlayerPrefs.Save();
			Belletra.NGWordManager.Instance.LoadFromServer();

			do
			{
				yield return null;
			} while (!Belletra.NGWordManager.Instance.isLoaded);

			string name = string.Empty;
			// Check returns true when the nickname fails, with a replacement in name. Pressing OK
			// sends the new name, stores it locally, and the flow waits for the server's reply.
			if (Belletra.NGWordManager.Instance.Check(ServerInterface.LoginState.m_nickName, out name))
			{
				m_isSend = true;
				PopupMessage popupMessage = PopupBase.Create<PopupMessage>(DialogStack.Type.MessagePopup);
				string content = string.Format(LanguageStrings.First.GetString("ALERT_NG_NICKNAME"), name);
				popupMessage.SetOkContent(content, true);
				popupMessage.PreTriggerOkButton = () =>
				{
					DialogStack.HideAllDialogs();
					EventDispatch.GenerateEvent("ServerSetNickname", name);
					ServerInterface.LoginState.m_nickName = name;
					return true;
				};
				while (m_isSend)
				{
					yield return null;
				}
			}
			// Reached whether or not the name changed, so the pending-check mark clears once the
			// check completes.
			PlayerPrefs.SetInt(PREF_NGWORD_CHECKING, 0);
			PlayerPrefs.Save();
		}
		SocialPlatform.SetNickName(ServerInterface.LoginState.m_nickName);
		Finish(false);
	}

	void Event_ServerChkAgreementNotice_Succeeded()
	{
		m_isSend = false;
	}
	
	void Event_ServerChkAgreementNotice_Failed(ServerInterface.StatusCode statusCode)
	{
		EventDispatch.GenerateEvent("ErrorAfterLoginFlow", statusCode);
	}
	
	void Event_ServerSetNickname_Succeeded()
	{
		m_isSend = false;
	}
	
	void Event_ServerSetNickname_Failed(ServerInterface.StatusCode statusCode)
	{
		EventDispatch.GenerateEvent("ErrorAfterLoginFlow", statusCode);
	}

	void Event_ServerAccountTransfer_Failed(ServerInterface.StatusCode statusCode)
	{
		// FailedTakeoverAccount is not raised as an error; other statuses end the flow through
		// MenuServerLogin.
		if (statusCode != ServerInterface.StatusCode.FailedTakeoverAccount)
		{
			EventDispatch.GenerateEvent("ErrorAfterLoginFlow", statusCode);
		}
	}
}
