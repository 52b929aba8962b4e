using System;
using System.IO;
using UnityEngine;
using UnityPlayer;

namespace Game.Tests
{
    /// <summary>A test that drives the game from its start through the player, as the host does, with its own PlayerPrefs.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));
        protected Player player = new Player();

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            player.Start();
        }

        /// <summary>Quits and starts the game again, keeping the PlayerPrefs.</summary>
        protected void Restart()
        {
            player.Dispose();
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            player = new Player();
            player.Start();
        }

        public void Dispose()
        {
            player.Dispose();
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        protected void LogIn(string name, string password)
        {
            player.Type("CommonLoginWindow/DebugChooseServerPath/nameInput", name);
            player.Type("CommonLoginWindow/DebugChooseServerPath/inputPassword", password);
            player.Click("CommonLoginWindow/LoginButton");
        }

        protected string Label(string path)
        {
            return player.Find(path).GetComponent<UILabel>().text;
        }

        protected bool Checked(string path)
        {
            return player.Find(path).GetComponent<UICheckbox>().isChecked;
        }
    }
}
