using System;

// dotnet run --project example -- 1   (the single-player board) or -- 2 (the online board), then commands on standard input
public static class Program
{
    public static int Main(string[] args)
    {
        var session = new Session(Console.Out);
        session.Load(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null) session.Run(line);
        return 0;
    }
}
