using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: sets the run up, builds the boot scene, runs frames and takes commands on stdin
/// (click &lt;button text&gt;, type &lt;field index&gt; &lt;text&gt;, frames &lt;n&gt;, quit), printing the
/// screen after each. With --server-test the GameServerTest screen is added.
/// </summary>
public static class Program
{
	private const int FRAMES_PER_COMMAND = 3;
	private const string USAGE = "commands: click <button text>, type <field index> <text>, frames <n>, quit";

	public static void Main(string[] args)
	{
		string root = BootScene.FindRoot();
		string saveDir = Path.Combine(root, "host", "Save");
		Directory.CreateDirectory(saveDir);
		BootScene.Configure(root, saveDir);
		StartGameServer(saveDir);
		BootScene.Build();
		if (args.Contains("--server-test"))
		{
			new GameObject("GameServerTest").AddComponent<GameServerTest>();
		}

		RunFrames(FRAMES_PER_COMMAND);
		Console.Write(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;
			int frames = FRAMES_PER_COMMAND;
			switch (words[0])
			{
			case "click":
				if (!Click(rest))
				{
					Console.WriteLine("No button \"" + rest + "\" on the screen.");
					continue;
				}
				break;
			case "type":
				string[] field = rest.Split(' ', 2);
				int index;
				if (!int.TryParse(field[0], out index))
				{
					Console.WriteLine(USAGE);
					continue;
				}
				Type(index, field.Length > 1 ? field[1] : string.Empty);
				break;
			case "frames":
				if (!int.TryParse(rest, out frames))
				{
					Console.WriteLine(USAGE);
					continue;
				}
				break;
			case "quit":
				EngineRuntime.ApplicationQuit();
				return;
			default:
				Console.WriteLine(USAGE);
				continue;
			}
			Console.WriteLine("> " + line);
			RunFrames(frames);
			Console.Write(Screen());
		}
		EngineRuntime.ApplicationQuit();
	}

	/// <summary>
	/// Runs frames at the engine's pace, one step of real time each, so that replies from the
	/// servers arrive between them.
	/// </summary>
	private static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineRuntime.Frame();
			Thread.Sleep(TimeSpan.FromSeconds(EngineRuntime.FixedStep));
		}
	}

	/// <summary>
	/// Starts the game-server stand-in in this process, keeping its players in the save folder
	/// between starts, unless something answers on localhost already; returns it, or null.
	/// </summary>
	public static GameServer.Server StartGameServer(string saveDir)
	{
		GameServer.Server server = new GameServer.Server(new GameServer.World()) { UsersFile = Path.Combine(saveDir, "GameServerUsers.json") };
		try
		{
			server.Start();
			return server;
		}
		catch (System.Net.HttpListenerException e) when (e.ErrorCode == new System.Net.Sockets.SocketException((int)System.Net.Sockets.SocketError.AddressAlreadyInUse).ErrorCode)
		{
			Console.WriteLine("A game server answers on localhost already: using it.");
		}
		catch (System.Net.HttpListenerException e)
		{
			Console.WriteLine("The game server stand-in could not start: " + e.Message);
		}
		return null;
	}

	/// <summary>
	/// Presses the NGUI button showing text, the NGUI way; else clicks the GUI button with that
	/// text in the next frame. False when the last frame drew no such button.
	/// </summary>
	private static bool Click(string text)
	{
		foreach (GameObject go in EngineRuntime.AllObjects.Where(o => o.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (go.GetComponent<UIButtonMessage>() != null && label != null && label.text == text)
			{
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				return true;
			}
		}
		if (!EngineRuntime.LastFrameControls.Any(c => c.Kind == "Button" && c.Text == text))
		{
			return false;
		}
		EngineRuntime.QueueClick(text);
		return true;
	}

	/// <summary>
	/// Types into the open on-screen keyboard; else into the n-th text field of the screen: the GUI
	/// fields first, then the NGUI inputs.
	/// </summary>
	private static void Type(int index, string text)
	{
		if (TouchScreenKeyboard.visible)
		{
			EngineRuntime.QueueKeyboardText(text);
			return;
		}
		int fields = EngineRuntime.LastFrameControls.Count(c => c.Kind == "TextField" || c.Kind == "TextArea");
		if (index < fields)
		{
			EngineRuntime.QueueTyping(index, text);
			return;
		}
		UIInput input = ActiveInputs().ElementAtOrDefault(index - fields);
		if (input != null)
		{
			input.text = text;
		}
	}

	private static UIInput[] ActiveInputs()
	{
		return EngineRuntime.AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<UIInput>()).ToArray();
	}

	/// <summary>
	/// The GUI controls of the last frame, the text of the active NGUI labels and the NGUI inputs.
	/// </summary>
	private static string Screen()
	{
		StringBuilder text = new StringBuilder();
		int field = 0;
		foreach (GUIControl control in EngineRuntime.LastFrameControls)
		{
			string kind = control.Kind;
			if (kind == "TextField" || kind == "TextArea")
			{
				kind += " " + field++;
			}
			text.AppendLine("[" + kind + "] " + control.Text.Replace("\n", " / "));
		}
		foreach (GameObject go in EngineRuntime.AllObjects.Where(o => o.activeInHierarchy))
		{
			foreach (UILabel label in go.GetComponents<UILabel>())
			{
				if (label.enabled && !string.IsNullOrEmpty(label.text))
				{
					text.AppendLine("[UILabel " + go.name + "] " + label.text.Replace("\n", " / "));
				}
			}
		}
		foreach (UITexture texture in EngineRuntime.AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<UITexture>()))
		{
			if (texture.mainTexture != null)
			{
				text.AppendLine("[UITexture] " + texture.mainTexture.name + " " + texture.mainTexture.width + "x" + texture.mainTexture.height);
			}
		}
		foreach (UIInput input in ActiveInputs())
		{
			text.AppendLine("[UIInput " + field++ + "] " + input.text);
		}
		text.AppendLine("----");
		return text.ToString();
	}
}
