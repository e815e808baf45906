// Ad and sign-in SDK stand-in (NoahUnity): how the SDK's answers reach the game's handlers.
using LitJson;
using UnityEngine;

namespace NoahUnity
{
	/// <summary>
	/// Delivers an answer to a handler object by the engine's SendMessage, as the native SDK does.
	/// </summary>
	internal static class HandlerMessage
	{
		/// <summary>
		/// The object that holds NoahHandler.
		/// </summary>
		internal const string NOAH_HANDLER = "NoahHandler";

		/// <summary>
		/// The object that holds NoahPartyHandler.
		/// </summary>
		internal const string NOAH_PARTY_HANDLER = "NoahPartyHandler";

		/// <summary>
		/// Calls method on the named object with arg; an answer with no such object is dropped.
		/// </summary>
		internal static void Send(string objectName, string method, string arg)
		{
			GameObject handler = GameObject.Find(objectName);
			if (handler != null)
			{
				handler.SendMessage(method, arg);
			}
		}

		/// <summary>
		/// The JSON {"key": value} with one number.
		/// </summary>
		internal static string Json(string key, int value)
		{
			JsonData data = new JsonData();
			data[key] = value;
			return data.ToJson();
		}
	}
}
