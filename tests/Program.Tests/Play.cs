using System;
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide loop, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Plays the game through the host, as the start command does, and keeps what it printed.
    /// </summary>
    public class Play
    {
        public readonly List<string> Lines = new List<string>();
        public readonly HostGame Game;
        public readonly string Data;

        public Play(string data = null)
        {
            Data = data ?? Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Game = new HostGame(Data);
            EngineHost.Print = Lines.Add;
            Game.Boot();
        }

        public Play Do(params string[] commands)
        {
            foreach (string command in commands)
                Game.Execute(command);
            return this;
        }

        public bool Printed(string text)
        {
            return Lines.Exists(l => l.Contains(text));
        }

        public void Quit()
        {
            Game.Quit();
        }
    }
}
