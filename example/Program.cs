// Go Home Dizzy on the Unity stand-in: reads commands from standard input, one a line, until it ends.
using System;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Host.Run(line);
			if (output != null) Console.WriteLine(output);
		}
		UnityEngine.Engine.Quit();
	}
}
