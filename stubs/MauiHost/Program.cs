// stubs/MauiHost: the text stand-in for the phone/desktop platform. Usage: MauiHost <app> [data folder]
// Reads one command a line from stdin and prints the visible screen after each.
using MauiHost;

if (args.Length == 0 || !Apps.Names.Contains(args[0]))
{
	Console.Error.WriteLine($"usage: dotnet run --project stubs/MauiHost -- <{string.Join("|", Apps.Names)}> [data folder]");
	return 2;
}

using var host = AppHost.Start(args[0], args.ElementAtOrDefault(1));
Console.Write(host.Screen());
// stdin is read on its own thread, so the app's timers keep running between commands.
while (Console.ReadLine() is { } line)
{
	if (line.Trim() == "quit")
		break;
	Console.WriteLine($"> {line.Trim()}");
	Console.Write(host.Run(line));
}
return 0;
