using Xunit;

namespace Game.Tests
{
    /// <summary>From the main window: the player-info window, the settings, logging out.</summary>
    public class HubTests : GameTest
    {
        const string More = "MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/Button_More";
        const string SystemSetting = "MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/MoreButtonRoot/Button_SystemSetting";

        public HubTests()
        {
            LogIn("alice", "secret1");
        }

        [Fact]
        public void ThePlayerInfoWindowShowsTheServersData()
        {
            player.Click("titleWindow/Button_PlayerIcon");
            Assert.Equal("alice", Label("PlayerInfoWindow/PlayerNameLabel"));
            Assert.Equal("12", Label("PlayerInfoWindow/PlayerLevelLabel"));
            Assert.Equal("10001", Label("PlayerInfoWindow/ServerIDLabel"));
            Assert.Equal("VIP2", Label("PlayerInfoWindow/VIPButton/PlayerVIPInFon"));
            Assert.Equal("350 / 1200", Label("PlayerInfoWindow/playerExp"));
            player.Click("PlayerInfoWindow/Button_CloseBtn");
            Assert.DoesNotContain("PlayerInfoWindow", player.Show(null));
        }

        [Fact]
        public void SettingsAreKeptAcrossARestart()
        {
            player.Click(More);
            player.Click(SystemSetting);
            Assert.False(Checked("SystemSetWindow/soundBox"));
            Assert.True(Checked("SystemSetWindow/friend"));
            player.Click("SystemSetWindow/soundBox");
            player.Click("SystemSetWindow/friend");
            player.Click("SystemSetWindow/notifiBox");
            player.Click("SystemSetWindow/close");

            Restart();
            Assert.Equal("alice", Label("CommonLoginWindow/DebugChooseServerPath/nameInput/label"));
            LogIn("alice", "secret1");
            player.Click(More);
            player.Click(SystemSetting);
            Assert.True(Checked("SystemSetWindow/soundBox"));
            Assert.False(Checked("SystemSetWindow/friend"));
            Assert.False(Checked("SystemSetWindow/notifiBox"));
            Assert.Equal(1f, player.Find("SystemSetWindow/soundslider").GetComponent<UISlider>().sliderValue);
        }

        [Fact]
        public void LoggingOutReturnsToTheLoginWindowAndTheNextLoginWorks()
        {
            player.Click(More);
            player.Click(SystemSetting);
            player.Click("SystemSetWindow/zhuxiaobutton/loginOutButton");
            Assert.Equal("确定要注销当前账号吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            string screen = player.Show(null);
            Assert.Contains("CommonLoginWindow\n", screen);
            Assert.DoesNotContain("MainWindow", screen);

            LogIn("alice", "secret1");
            Assert.Equal("58200", Label("titleWindow/GoldRoot/GoldcoinLable"));
        }

        [Fact]
        public void ANetworkErrorAfterTheLoginIsABannerWhereTheLoginGetsADialog()
        {
            System.Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            player.Click("MainWindow/GroundRoot/Button_ShiJieShu");
            Assert.Equal("网络连接失败,请检查网络后重试", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PVZ_MessageBoxError", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
        }
    }
}
