using System;
using UnityEngine;

// Starts the game in the host and reads commands, one a line, printing the screen after each.
public static class Program {

	static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Console.WriteLine("commands: click NAME [n] | press NAME [n] | release NAME [n] | wait SECONDS | load SCENE | quit");
		Console.Write(Host.Start());
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length > 0)
				Console.Write(Host.Run(line));
		}
	}
}
