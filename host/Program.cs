using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// The start: builds the scene, runs the frame loop at 60 frames a second and reads the device's
	/// commands from standard input, printing the screen after each.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = "save";
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--data")
					data = args[i + 1];
			}
			Device device = new Device(Scene.Build(Path.GetFullPath(data)));
			device.Frames(1);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
					continue;
				if (line == "quit")
					break;
				if (!device.Run(line))
				{
					if (!line.StartsWith("click "))
						Console.WriteLine("unknown command: " + line);
					continue;
				}
				Console.Write(device.PrintScreen());
				if (device.Quit)
					break;
			}
			return 0;
		}
	}
}
