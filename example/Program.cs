// Starts the host: `dotnet run --project example [-- SCENE]`, then reads typed lines from standard
// input until `quit` or the end of input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(null);
        Console.Write(host.Start(args.Length > 0 ? args[0] : null));
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(host.Run(line));
        }
        // The end of input quits as `quit` does: the open scene's objects are disabled and destroyed.
        if (!host.quit) Console.Write(host.Run("quit"));
    }
}
