using System;

/// <summary>
/// The start: `dotnet run --project play [save-folder]` loads the splash screen, then reads one
/// command a line from standard input until end of input or `quit` (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Commands commands = new Commands(Console.Out);
        commands.Launch(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!commands.Run(line)) break;
        }
        return 0;
    }
}
