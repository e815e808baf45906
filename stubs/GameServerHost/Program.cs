// Game-server stand-in, run on its own: serves a new World on http://localhost:80/sdl/ until stdin
// ends or reads "quit".
using System;

namespace GameServer
{
	/// <summary>
	/// Starts the server and waits.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			using (Server server = new Server(new World()))
			{
				server.Start();
				Console.WriteLine("Game server stand-in listening on " + Server.DefaultPrefix + " (\"quit\" to stop)");
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				{
				}
			}
		}
	}
}
