using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>From the main window: the daily sign-in, the task lists and the wheel of fortune.</summary>
    public class SignTaskWheelTests : GameTest
    {
        const string Sign = "PVZ_signWindowNew/";

        static int ToolAmount(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }

        void OpenSign(string name, string password)
        {
            LogIn(name, password);
            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/2Button_Sign");
        }

        [Fact]
        public void ErinClaimsTodaysSignInGoldAndHerRunAwardTool()
        {
            OpenSign("erin", "secret2");
            Assert.Contains("Signqiandao", player.Show(Sign + "Calendar/4"));
            Assert.Equal("X5000", Label(Sign + "Calendar/5/Num"));
            Assert.Contains("SignBule", player.Show(Sign + "Calendar/5"));
            Assert.DoesNotContain("Signqiandao", player.Show(Sign + "Calendar/6"));
            Assert.Contains("Signqiandao", player.Show(Sign + "List/C"));
            Assert.Contains("SignBule", player.Show(Sign + "List/D"));

            player.Click(Sign + "Calendar/5");
            Assert.Equal("领取成功,金币已增加", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Sign + "List/D");
            Assert.Equal("领取成功,道具已放入仓库", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(7, ToolAmount(6));

            player.Click(Sign + "close");
            Assert.DoesNotContain("PVZ_signWindowNew", player.Show(null));
            Assert.Equal("505000", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceSignedTodaySoHerDayAndRunAwardClaimNothingAndThePressedTipsTellWhenAnAwardComes()
        {
            LogIn("alice", "secret1");
            Assert.DoesNotContain("point", player.Show("MainWindow/Panel_TopLeft/topBtnGrid/2Button_Sign"));
            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/2Button_Sign");
            Assert.Contains("Signqiandao", player.Show(Sign + "Calendar/5"));
            Assert.Contains("Signqiandao", player.Show(Sign + "List/E"));
            player.Click(Sign + "Calendar/5");
            player.Click(Sign + "List/E");
            Assert.DoesNotContain("MessageErrorLine", player.Show(null));

            GameObject day = player.Find(Sign + "Calendar/7");
            day.SendMessage("OnPress", true);
            player.Wait(0.2f);
            Assert.Equal("金券", Label(Sign + "Calendar/7/PVZ_activity_showTips/Name"));
            Assert.Equal("签到第7天可领取", Label(Sign + "Calendar/7/PVZ_activity_showTips/Condition"));
            day.SendMessage("OnPress", false);
            player.Settle();
            Assert.DoesNotContain("PVZ_activity_showTips", player.Show(null));

            GameObject run = player.Find(Sign + "List/F");
            run.SendMessage("OnPress", true);
            player.Wait(0.2f);
            Assert.Equal("连续签到6天可领取", Label(Sign + "List/F/PVZ_activity_showTips/Condition"));
            run.SendMessage("OnPress", false);

            player.Click(Sign + "close");
            Assert.Equal("58200", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
