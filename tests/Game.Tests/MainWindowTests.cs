using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The known player logs in: loading, then the main window with the title bar of the server's data.</summary>
    public class MainWindowTests : GameTest
    {
        public MainWindowTests()
        {
            player.Type("CommonLoginWindow/DebugChooseServerPath/nameInput", "alice");
            player.Type("CommonLoginWindow/DebugChooseServerPath/inputPassword", "secret1");
        }

        [Fact]
        public void AliceLogsInAndTheTitleBarShowsHerLevelGoldAndRmb()
        {
            player.Click("CommonLoginWindow/LoginButton");

            string screen = player.Show(null);
            Assert.Contains("MainWindow\n", screen);
            Assert.Contains("ChatWindow\n", screen);
            Assert.DoesNotContain("CommonLoginWindow", screen);
            Assert.DoesNotContain("LoadingWindow", screen);
            Assert.Equal("alice", Label("titleWindow/NameLable"));
            Assert.Equal("12", Label("titleWindow/Button_PlayerIcon/GradeLable"));
            Assert.Equal("58200", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal("1288", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheFullScreenLoadingWindowShowsWhileTheInitRequestsRunAndCloses()
        {
            player.Find("CommonLoginWindow/LoginButton").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            bool loadingSeen = false;
            for (int frame = 0; frame < 600 && !loadingSeen; frame++)
            {
                System.Threading.Thread.Sleep(PlayerLoop.PendingRequests > 0 ? 2 : 0);
                PlayerLoop.RunFrame();
                GameObject loading = GameObject.Find("/NGUI_manager/GameCamera/UIScaleRoot/LoadingWindow");
                loadingSeen = loading != null && loading.GetComponentInChildren<HProgressBar>() != null;
            }
            Assert.True(loadingSeen);

            player.Settle();
            Assert.DoesNotContain("LoadingWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
        }
    }
}
