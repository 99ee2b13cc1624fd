// The engine's part: starts the player loop, builds the start object and the scenes, and turns
// typed commands into touches.
using System;

namespace Host
{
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

            HostGame game = new HostGame(data);
            game.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!game.Execute(line))
                    break;
            }
            game.Quit();
            return 0;
        }
    }
}
