/*
 * Builds a debug request that posts a message from one guid to one or more recipient guids,
 * writing the action and parameters in DoRequest and ignoring the success response.
 */
using System.Collections.Generic;
using LitJson;

namespace Belletra
{
	public class NetDebugAddPnoteMessage : NetBase
	{
		public NetDebugAddPnoteMessage()
			: this(string.Empty, string.Empty, string.Empty)
		{
		}
		public NetDebugAddPnoteMessage( string guidFrom, string guidTo, string message )
		{
			paramGuidFrom = guidFrom;
			paramGuidTo = guidTo;
			paramMessage = message;
		}
		protected override void DoRequest()
		{
			SetAction( "Debug/addPMessage" );
			SetParameter();
		}
		protected override void DoDidSuccess( JsonData jdata )
		{
		}
		protected override void DoDidSuccessEmulation()
		{
		}
		public override void GenerateRequest()
		{
		}
		public string paramGuidFrom { get; set; }
		public string paramGuidTo { get; set; }
		public string paramMessage { get; set; }
		private void SetParameter()
		{
			WriteActionParamValue( "guidFrom", paramGuidFrom );
			
			// Recipients are space-separated, so "a b" becomes ["a","b"]; repeated spaces produce
			// empty entries, and an empty string yields one empty entry.
			string[] guids = paramGuidTo.Split( ' ' );
			List<object> listGuid = new List<object>( guids.Length );
			for ( int i = 0; i < guids.Length; i++ )
			{
				listGuid.Add( guids[i] );
			}
			// Sent as an array even for a single recipient.
			WriteActionParamArray( "guidTo", listGuid );
			WriteActionParamValue( "message", paramMessage );
		}
	}
}
