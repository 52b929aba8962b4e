using System;
using System.IO;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login window: known, unknown and empty names, from the game's start.</summary>
    public class LoginTests : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));
        readonly Player player = new Player();

        public LoginTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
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

        void LogIn(string name, string password)
        {
            player.Type("CommonLoginWindow/DebugChooseServerPath/nameInput", name);
            player.Type("CommonLoginWindow/DebugChooseServerPath/inputPassword", password);
            player.Click("CommonLoginWindow/LoginButton");
        }

        string Label(string path)
        {
            return player.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void AnEmptyNameGetsTheNetworkErrorAndBackToTheLoginWindow()
        {
            LogIn(string.Empty, string.Empty);
            Assert.Equal("网络连接失败,请检查网络后重试", Label("PVZ_MessageBoxError/messageboxlabel"));
            player.Click("PVZ_MessageBoxError/ButtonOk");
            Assert.Contains("CommonLoginWindow\n", player.Show(null));
            Assert.DoesNotContain("PVZ_MessageBoxError", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
