// Purchase SDK stand-in (XeLib): the billing service. It has no store behind it, so a payment never
// completes: it ends Canceled or Failed and leaves no receipt. Only a test's own call to
// CompletePaymentForTest records a receipt.
using System;
using System.Collections.Generic;

namespace XeLib
{
	/// <summary>
	/// Billing: initialisation, the product list, payments and the receipts the game sends to its
	/// server through its delegates.
	/// </summary>
	public static class Purchase
	{
		/// <summary>
		/// The price every product shows: the stand-in charges nothing.
		/// </summary>
		private const string PRICE = "0";

		private static string s_licenceKey = string.Empty;
		private static bool s_isInitialized = false;
		private static PurchaseState s_state = PurchaseState.None;
		private static PurchaseErrorCode s_errorCode = PurchaseErrorCode.None;
		private static Dictionary<string, PurchaseProductInfo> s_products = new Dictionary<string, PurchaseProductInfo>();
		private static List<PurchaseReceipt> s_receipts = new List<PurchaseReceipt>();

		private static Func<PurchaseReceipt, bool> s_sendChecker = null;
		private static Action<PurchaseReceipt> s_sender = null;
		private static Func<PurchaseReceiptResult> s_watcher = null;
		private static Func<PurchaseReceiptResult, bool> s_consumeChecker = null;

		/// <summary>
		/// The licence key, kept as given.
		/// </summary>
		public static string licenceKey { get { return s_licenceKey; } set { s_licenceKey = value; } }

		/// <summary>
		/// True between Initialize and Release.
		/// </summary>
		public static bool isInitialized { get { return s_isInitialized; } }

		/// <summary>
		/// The state the last call left.
		/// </summary>
		public static PurchaseState state { get { return s_state; } }

		/// <summary>
		/// Why the last call failed; None when it did not.
		/// </summary>
		public static PurchaseErrorCode errorCode { get { return s_errorCode; } }

		/// <summary>
		/// Starts the service.
		/// </summary>
		public static void Initialize()
		{
			s_isInitialized = true;
			SetState(PurchaseState.Initialized, PurchaseErrorCode.None);
		}

		/// <summary>
		/// Stops the service and forgets the product list. Unsent receipts and delegates stay.
		/// </summary>
		public static void Release()
		{
			s_isInitialized = false;
			s_products.Clear();
			SetState(PurchaseState.None, PurchaseErrorCode.None);
		}

		/// <summary>
		/// Lists the products asked for, each titled after its id.
		/// </summary>
		public static void RequestProductInfo(string[] productIds)
		{
			if (!s_isInitialized)
			{
				SetState(PurchaseState.Failed, PurchaseErrorCode.NotInitialized);
				return;
			}
			s_products.Clear();
			foreach (string id in productIds)
			{
				if (!string.IsNullOrEmpty(id))
				{
					s_products[id] = new PurchaseProductInfo(id, id.Substring(id.LastIndexOf('.') + 1), PRICE);
				}
			}
			SetState(PurchaseState.GotProductList, PurchaseErrorCode.None);
		}

		/// <summary>
		/// The listing of a product from the last request, or null.
		/// </summary>
		public static PurchaseProductInfo GetProductInfo(string productId)
		{
			PurchaseProductInfo info;
			if (productId != null && s_products.TryGetValue(productId, out info))
			{
				return info;
			}
			return null;
		}

		/// <summary>
		/// Asks to pay for a product. With no store to pay through, it ends Canceled for a listed
		/// product and Failed otherwise, and records no receipt.
		/// </summary>
		public static void Payment(string productId)
		{
			if (!s_isInitialized)
			{
				SetState(PurchaseState.Failed, PurchaseErrorCode.NotInitialized);
			}
			else if (GetProductInfo(productId) == null)
			{
				SetState(PurchaseState.Failed, PurchaseErrorCode.ProductNotFound);
			}
			else
			{
				SetState(PurchaseState.Canceled, PurchaseErrorCode.None);
			}
		}

		/// <summary>
		/// For tests only: completes a payment as the store would, recording a receipt and handing it
		/// to the receipt delegates. Nothing in the game or a run calls it.
		/// </summary>
		public static void CompletePaymentForTest(string productId)
		{
			s_receipts.Add(new PurchaseReceipt(productId));
			SetState(PurchaseState.Purchased, PurchaseErrorCode.None);
			ProcessReceipts();
		}

		/// <summary>
		/// True while a receipt waits to be sent and consumed. Each call moves the sending on.
		/// </summary>
		public static bool IsExistUnsentReceipt()
		{
			ProcessReceipts();
			return s_receipts.Count > 0;
		}

		/// <summary>
		/// The number of receipts not yet consumed. Each call moves the sending on.
		/// </summary>
		public static int GetUnsentReceiptCount()
		{
			ProcessReceipts();
			return s_receipts.Count;
		}

		/// <summary>
		/// Sets the receipt delegates, with no check before sending.
		/// </summary>
		public static void SetReceiptDelegate(Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
			SetReceiptDelegate(null, sender, watcher, consumeChecker);
		}

		/// <summary>
		/// Sets the receipt delegates: sendChecker allows a send, sender starts it, watcher reports
		/// its progress, consumeChecker decides from the result whether the receipt is done with.
		/// </summary>
		public static void SetReceiptDelegate(Func<PurchaseReceipt, bool> sendChecker, Action<PurchaseReceipt> sender, Func<PurchaseReceiptResult> watcher, Func<PurchaseReceiptResult, bool> consumeChecker)
		{
			s_sendChecker = sendChecker;
			s_sender = sender;
			s_watcher = watcher;
			s_consumeChecker = consumeChecker;
		}

		/// <summary>
		/// A debug hook of the SDK; the stand-in has nothing to run.
		/// </summary>
		public static void Test1()
		{
		}

		/// <summary>
		/// A debug hook of the SDK; the stand-in has nothing to run.
		/// </summary>
		public static void Test2()
		{
		}

		/// <summary>
		/// Deletes what the SDK keeps between runs: the unsent receipts.
		/// </summary>
		public static void DeletePrefs()
		{
			s_receipts.Clear();
		}

		private static void SetState(PurchaseState state, PurchaseErrorCode errorCode)
		{
			s_state = state;
			s_errorCode = errorCode;
		}

		/// <summary>
		/// One step for the first receipt: send it when allowed, else poll the watcher; once the
		/// watcher stops reporting Sending, the consume checker removes it (true) or has it sent
		/// again (false).
		/// </summary>
		private static void ProcessReceipts()
		{
			if (s_receipts.Count == 0 || s_sender == null || s_watcher == null)
			{
				return;
			}
			PurchaseReceipt receipt = s_receipts[0];
			if (!receipt.isSent)
			{
				if (s_sendChecker == null || s_sendChecker(receipt))
				{
					receipt.isSent = true;
					s_sender(receipt);
				}
				return;
			}
			PurchaseReceiptResult result = s_watcher();
			if (result == PurchaseReceiptResult.Sending)
			{
				return;
			}
			if (s_consumeChecker == null || s_consumeChecker(result))
			{
				s_receipts.Remove(receipt);
			}
			else
			{
				receipt.isSent = false;
			}
		}
	}
}
