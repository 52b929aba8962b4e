using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login window: the server list, unknown and empty names, from the game's start (the known name: MainWindowTests).</summary>
    public class LoginTests : GameTest
    {
        [Fact]
        public void AnUnknownNameRegistersARoleAndReachesTheMainWindow()
        {
            LogIn("lily", "pw2");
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
        public void AServerChosenIsShownAndKeptAcrossARestart()
        {
            Assert.Equal(string.Empty, Label("CommonLoginWindow/ChooseServerButton/ServerNameLabel"));
            player.Click("CommonLoginWindow/ChooseServerButton");
            Assert.Equal("1区 豌豆射手", Label("CommonLoginWindow/ChooseServerRoot/RecommendServer/Label"));
            Assert.Equal("2区 向日葵", Label("CommonLoginWindow/ChooseServerRoot/ServerButtonsRoot/row0/ServerButton2/Label"));
            Assert.Equal("new", player.Find("CommonLoginWindow/ChooseServerRoot/ServerButtonsRoot/row1/ServerButton1/Sprite").GetComponent<UISprite>().spriteName);
            Assert.Null(player.Find("CommonLoginWindow/ChooseServerRoot/ServerButtonsRoot/row1").transform.Find("ServerButton2"));

            player.Click("CommonLoginWindow/ChooseServerRoot/ServerButtonsRoot/row0/ServerButton2");
            Assert.DoesNotContain("ChooseServerRoot", player.Show(null));
            Assert.Equal("2区 向日葵", Label("CommonLoginWindow/ChooseServerButton/ServerNameLabel"));
            LogIn("alice", "secret1");
            Assert.Equal("58200", Label("titleWindow/GoldRoot/GoldcoinLable"));

            Restart();
            Assert.Equal("2区 向日葵", Label("CommonLoginWindow/ChooseServerButton/ServerNameLabel"));
            player.Click("CommonLoginWindow/ChooseServerButton");
            Assert.Equal("2区 向日葵", Label("CommonLoginWindow/ChooseServerRoot/LastChooseServer/Label"));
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
