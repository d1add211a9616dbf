// The start: loads the scene named on the command line, then reads lines from standard input
// (see Session) and prints what the screen would show.
using System;

namespace Player
{
	static class Program
	{
		static int Main(string[] args)
		{
			var session = new Session(Console.Out);
			session.Load(args.Length > 0 ? args[0] : "Title");
			string line;
			while ((line = Console.ReadLine()) != null && session.Run(line)) { }
			return 0;
		}
	}
}
