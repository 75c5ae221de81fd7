/*
 * Builds the game from the one folder argument, prints its summary, then runs each input line as
 * an action until quit or end of input.
 */
using System;
using Example;

if (args.Length != 1)
{
	Console.Error.WriteLine("usage: dotnet run --project example -- <game folder>");
	return 1;
}

Game game = new(args[0]);
Console.WriteLine(game.Summary());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	Console.WriteLine(game.Do(line));
}
game.Quit();
Console.WriteLine("the plug-ins are destroyed; bye");
return 0;
