/// <summary>
/// Fetches the game item list as a coroutine and publishes the result, and provides an on-screen
/// panel that raises server request events and logs the replies. ServerGetGameItemList.Process
/// creates a request and yields each frame while it runs. It then copies the indexed results into a
/// list for the success event, or sends the status code on failure. GameServerTest registers for
/// success and failure events in Start and raises request events from OnGUI buttons. Its Event_
/// methods are named after the registered event names.
/// </summary>
public class ServerGetGameItemList
{
	private const string SuccessEvent = "ServerGetGameItemList_Succeeded";
	private const string FailEvent = "ServerGetGameItemList_Failed";
	public ServerGetGameItemList()
	{
	}
	/// <summary>
	/// Must be run as a coroutine: each yield hands control back until the request stops executing,
	/// so results are only read once it has finished.
	/// </summary>
	public static System.Collections.IEnumerator Process()
	{
		Belletra.NetServerGetGameItemList net = new Belletra.NetServerGetGameItemList();
		net.Request();
		while (net.IsExecuting())
		{
			yield return null;
		}
		if (net.IsSucceeded())
		{
			int numGameItemData = net.resultGameItemDataCount;
			// The list is pre-sized to the reported count. With a count of zero the loop is
			// skipped and an empty list is still sent with the success event.
			System.Collections.Generic.List<ServerGameItemData> gameItemList = new System.Collections.Generic.List<ServerGameItemData>(numGameItemData);
			int i = 0;
			while (i < numGameItemData)
			{
				ServerGameItemData gameItemData = net.GetResultGameItemData(i);
				gameItemList.Add(gameItemData);
				i++;
			}
			EventDispatch.GenerateEvent(ServerGetGameItemList.SuccessEvent, gameItemList);
		}
		else
		{
			// On failure the request's status code is passed instead of the list.
			EventDispatch.GenerateEvent(ServerGetGameItemList.FailEvent, net.resultStCd);
		}
	}
}
public class GameServerTest : UnityEngine.MonoBehaviour
{
	public GameServerTest()
	{
	}
	public void Start()
	{
		// A _Succeeded and _Failed pair is registered here for each request event that the buttons
		// in OnGUI raise.
		EventDispatch.RegisterInterest("ServerLogin_Succeeded", this);
		EventDispatch.RegisterInterest("ServerLogin_Failed", this);
		EventDispatch.RegisterInterest("ServerRetrievePlayerState_Succeeded", this);
		EventDispatch.RegisterInterest("ServerRetrievePlayerState_Failed", this);
		EventDispatch.RegisterInterest("ServerGetLeaderboardEntries_Succeeded", this);
		EventDispatch.RegisterInterest("ServerGetLeaderboardEntries_Failed", this);
		EventDispatch.RegisterInterest("ServerUnlockCharacter_Succeeded", this);
		EventDispatch.RegisterInterest("ServerUnlockCharacter_Failed", this);
		EventDispatch.RegisterInterest("ServerGetMessageList_Succeeded", this);
		EventDispatch.RegisterInterest("ServerGetMessageList_Failed", this);
	}
	public void OnGUI()
	{
		// The label shows the current time scale, so the pause set by the Login button can be seen
		// on screen.
		UnityEngine.GUILayout.Label("timeScale = " + UnityEngine.Time.timeScale);
		// Buttons stack downward from this rectangle. Each later button moves it 40 units lower,
		// and with a height of 30 that leaves a 10-unit gap, giving y = 20, 60, 100, 140 and 180.
		UnityEngine.Rect position = new UnityEngine.Rect(10f, 20f, 150f, 30f);
		if (UnityEngine.GUI.Button(position, "Login"))
		{
			UnityEngine.MonoBehaviour.print("Logging in...");
			// Raises the login request event with two fixed string arguments.
			EventDispatch.GenerateEvent("ServerLogin", "4000000012345678", "012345678");
			// Game time stops while logging in. Both login handlers set it back to 1, so the time
			// scale stays at 0 until one of those events arrives.
			UnityEngine.Time.timeScale = 0f;
		}
		position.y += 40f;
		if (UnityEngine.GUI.Button(position, "Retrieve Player State"))
		{
			UnityEngine.MonoBehaviour.print("Retrieving Player State...");
			// A single null is passed as the event argument.
			EventDispatch.GenerateEvent("ServerRetrievePlayerState", null);
		}
		position.y += 40f;
		if (UnityEngine.GUI.Button(position, "Get Leaderboard Entries"))
		{
			UnityEngine.MonoBehaviour.print("Getting Leaderboard Entries...");
			// Two flags and an empty string are passed as the request arguments.
			EventDispatch.GenerateEvent("ServerGetLeaderboardEntries", true, false, string.Empty);
		}
		position.y += 40f;
		if (UnityEngine.GUI.Button(position, "Unlock Character"))
		{
			UnityEngine.MonoBehaviour.print("Unlocking Character...");
			// Two integers, 0 and 1, are passed as the request arguments.
			EventDispatch.GenerateEvent("ServerUnlockCharacter", 0, 1);
		}
		position.y += 40f;
		if (UnityEngine.GUI.Button(position, "Get Message List"))
		{
			UnityEngine.MonoBehaviour.print("Getting Message List...");
			EventDispatch.GenerateEvent("ServerGetMessageList", null);
		}
	}
	private void Event_ServerLogin_Succeeded()
	{
		UnityEngine.Time.timeScale = 1f;
		UnityEngine.Debug.Log(string.Format("Logged in successfully"));
	}
	private void Event_ServerLogin_Failed(ServerInterface.StatusCode statusCode)
	{
		UnityEngine.Time.timeScale = 1f;
		UnityEngine.Debug.Log(string.Format("Login failed with status {0}", statusCode));
	}
	private void Event_ServerRetrievePlayerState_Succeeded(ServerPlayerState playerState)
	{
		UnityEngine.Debug.Log(string.Format("RetrievePlayerState in succeeded"));
		playerState.Dump();
	}
	private void Event_ServerRetrievePlayerState_Failed(ServerInterface.StatusCode statusCode)
	{
		UnityEngine.Debug.Log(string.Format("RetrievePlayerState failed with status {0}", statusCode));
	}
	private void Event_ServerGetLeaderboardEntries_Succeeded(string myselfUserId, System.Collections.Generic.List<ServerEventEntry> leaderboardList)
	{
	}
	private void Event_ServerGetLeaderboardEntries_Failed(ServerInterface.StatusCode statusCode)
	{
		UnityEngine.Debug.Log(string.Format("Get Leaderboard Entries failed with status {0}", statusCode));
	}
	private void Event_ServerUnlockCharacter_Succeeded(ServerPlayerState playerState)
	{
		UnityEngine.Debug.Log(string.Format("Unlock Character succeeded"));
		playerState.Dump();
	}
	private void Event_ServerUnlockCharacter_Failed(ServerInterface.StatusCode statusCode)
	{
		UnityEngine.Debug.Log(string.Format("Unlock Character failed with status {0}", statusCode));
	}
	private void Event_ServerGetMessageList_Succeeded(System.Collections.Generic.List<ServerMessageEntry> messageList, System.Collections.Generic.List<ServerOperatorMessageEntry> operatorMessageList)
	{
		// Only the count of the first list is logged.
		UnityEngine.Debug.Log(string.Format("Get Message List succeeded - {0} messages", messageList.Count));
	}
	private void Event_ServerGetMessageList_Failed(ServerInterface.StatusCode statusCode)
	{
		UnityEngine.Debug.Log(string.Format("Get Message List failed with status {0}", statusCode));
	}
}
