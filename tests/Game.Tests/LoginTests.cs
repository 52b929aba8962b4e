using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login window: unknown and empty names, from the game's start (the known name: MainWindowTests).</summary>
    public class LoginTests : GameTest
    {
        [Fact]
        public void AnUnknownNameRegistersARoleAndReachesTheMainWindow()
        {
            LogIn("zoe", "pw2");
            Assert.Equal("账号或密码错误", Label("MessageErrorLine/messageboxlabel"));
            UISprite face = player.Find("RegisterWindow/PlayerTitleIcon").GetComponent<UISprite>();
            int first = int.Parse(face.spriteName);
            player.Click("RegisterWindow/RightButton");
            Assert.Equal(first == 14 ? 1 : first + 1, int.Parse(face.spriteName));
            string rolled = Label("RegisterWindow/NickName/InputNickName");
            Assert.NotEqual(string.Empty, rolled);
            player.Click("RegisterWindow/RandomButton");
            Assert.NotEqual(string.Empty, Label("RegisterWindow/NickName/InputNickName"));

            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");

            string screen = player.Show(null);
            Assert.DoesNotContain("RegisterWindow", screen);
            Assert.DoesNotContain("CommonLoginWindow", screen);
            Assert.Equal("小豌豆", Label("titleWindow/NameLable"));
            Assert.Equal("1", Label("titleWindow/Button_PlayerIcon/GradeLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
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
