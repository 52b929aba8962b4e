using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

        protected string Sprite(string path)
        {
            return player.Find(path).GetComponent<UISprite>().spriteName;
        }

        /// <summary>The last component of that type below the object at a path, hidden ones too.</summary>
        protected T Hidden<T>(string path) where T : Component
        {
            return player.Find(path).GetComponentsInChildren<T>(true).Last();
        }

        protected static int ToolAmount(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }
    }
}
