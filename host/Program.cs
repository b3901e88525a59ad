// The start of the game: `dotnet run --project host`, then typed lines (see README).
using System;

public static class Program
{
    public static void Main()
    {
        GameHost.Boot();
        Console.WriteLine("Soul Warriors is running. Commands: tap OBJECT METHOD [INDEX], joy X Y, drag OBJECT VALUE, anim OBJECT EVENT, wait SECONDS, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = GameHost.Do(line);
            if (answer.Length > 0) Console.WriteLine(answer.TrimEnd('\n'));
            if (line.Trim() == "quit") return;
        }
        Console.WriteLine(GameHost.Do("quit"));
    }
}
