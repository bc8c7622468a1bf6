// The engine's part for the game: it loads the scene (one GameObject "GameMain" with GameMain), runs
// 30 frames a second in real time on this thread, and stands in for screen, mouse and keyboard with
// commands read from standard input, at most one a frame: tree, click PATH, type PATH TEXT,
// wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	const float Step = 1f / 30f;

	static void Main()
	{
		Engine.logExceptions = true;
		new GameObject("GameMain").AddComponent<GameMain>();
		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				commands.Add(line);
			}
			commands.Add("quit");
		});
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double frames = 0;
		double waitUntil = 0;
		while (true)
		{
			// At most one command a frame, as a hand on the screen would go.
			string command;
			if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out command)
				&& !Run(command.Trim(), clock.Elapsed.TotalSeconds, ref waitUntil))
			{
				return;
			}
			Engine.Frame(Step);
			frames += Step;
			double ahead = frames - clock.Elapsed.TotalSeconds;
			if (ahead > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}
	}

	/// <summary>Runs one command; false for quit. A click's path is the rest of the line (names may
	/// hold spaces, as "Scroll View" does); type's path is one word and the text the rest.</summary>
	static bool Run(string command, double now, ref double waitUntil)
	{
		string[] words = command.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "":
				return true;
			case "quit":
				return false;
			case "tree":
				Console.Write(NGUIHost.Tree());
				break;
			case "wait":
				double seconds;
				if (double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					waitUntil = now + seconds;
				}
				else
				{
					Console.WriteLine("wait needs a number of seconds");
				}
				break;
			case "click":
				Console.WriteLine(NGUIHost.Click(NGUIHost.Find(rest)) ? "clicked " + rest : "nothing to click at " + rest);
				break;
			case "type":
				string[] pathText = rest.Split(' ', 2);
				GameObject field = NGUIHost.Find(pathText[0]);
				UIInput input = field != null ? field.GetComponent<UIInput>() : null;
				if (input != null)
				{
					input.value = pathText.Length > 1 ? pathText[1] : string.Empty;
					Console.WriteLine("typed into " + pathText[0]);
				}
				else
				{
					Console.WriteLine("no text field at " + pathText[0]);
				}
				break;
			default:
				Console.WriteLine("commands: tree, click PATH, type PATH TEXT, wait SECONDS, quit");
				break;
		}
		return true;
	}
}
