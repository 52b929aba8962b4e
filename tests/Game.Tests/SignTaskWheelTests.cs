using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>From the main window: the daily sign-in, the task lists and the wheel of fortune.</summary>
    public class SignTaskWheelTests : GameTest
    {
        const string Sign = "PVZ_signWindowNew/";
        const string Tasks = "PVZ_WindowTask/";
        const string Rows = Tasks + "tweenTaskList/taskPanel/tasklisttable";
        const string Detail = Tasks + "tweenTaskDetail/";
        const string Wheel = "WheelWindow/";

        string[] Children(string path)
        {
            return player.Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();
        }

        void OpenSign(string name, string password)
        {
            LogIn(name, password);
            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/2Button_Sign");
        }

        void OpenTasks()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Task");
        }

        void OpenWheel()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/3Button_TurnTable");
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

        [Fact]
        public void ErinStartsANewTaskGoesToTheWarehouseThenClaimsADoneDailyTask()
        {
            OpenTasks();
            Assert.Contains("TaskTag [new]", player.Show(Rows + "/y1003"));
            player.Click(Rows + "/y1003");
            Assert.Equal("整理仓库", Label(Detail + "taskname"));
            Assert.False(player.Find("PVZ_WindowTask").GetComponent<TaskWindow>().chooseTask.transform.Find("TaskTag").gameObject.activeSelf);
            player.Click(Detail + "ButtonTo");
            string screen = player.Show(null);
            Assert.Contains("PVZ_windowWareHouse\n", screen);
            Assert.DoesNotContain("PVZ_WindowTask", screen);

            player.Click("PVZ_windowWareHouse/Button_close");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Task");
            player.Click(Tasks + "ButtonDaily");
            player.Click(Rows + "/x2002");
            Assert.Equal("1/1", Label(Detail + "doenProc"));
            Assert.Equal("2", Label(Detail + "toolsTrans/tool601/num"));
            Assert.DoesNotContain("ButtonTo", player.Show("PVZ_WindowTask"));
            player.Click(Detail + "ButtonAward");
            Assert.Equal("领取成功,奖励已发放", Label("MessageErrorLine/messageboxlabel"));
            Assert.Contains("tweenTaskList", player.Show("PVZ_WindowTask"));
            Assert.Equal("501500", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal("6010", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(1830m, GameManager.GetInstance().PlayerManager.playerInfo.current_exp);
            Assert.Equal(22, ToolAmount(601));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheTaskListsSplitByTypeAndAnUnfinishedTaskOffersAGoButNoAward()
        {
            OpenTasks();
            Assert.Equal(new[] { "x1001", "z1002", "y1003" }, Children(Rows));
            player.Click(Tasks + "ButtonDaily");
            Assert.Equal(new[] { "z2001", "x2002" }, Children(Rows));
            player.Click(Tasks + "ButtonActive");
            Assert.Equal(new[] { "y3001", "z3002" }, Children(Rows));

            player.Click(Rows + "/z3002");
            Assert.Equal("1/3", Label(Detail + "doenProc"));
            Assert.Contains("ButtonTo", player.Show("PVZ_WindowTask"));
            Assert.DoesNotContain("ButtonAward", player.Show("PVZ_WindowTask"));
            player.Click(Detail + "ButtonSure");
            Assert.Equal(new[] { "y3001", "z3002" }, Children(Rows));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinTurnsTheWheelFreeThenTenTimesAndItStopsOnTheLastToolWon()
        {
            OpenWheel();
            Assert.Equal(new[] { "Tool6", "Tool7", "Tool499", "Tool16", "Tool17", "Tool601", "Tool9001", "Tool885" }, Children(Wheel + "Wheel/RewardRoot"));
            Assert.Equal("450", Label(Wheel + "TenButton/TenCostLabel"));
            Assert.DoesNotContain("OnceButton", player.Show("WheelWindow"));

            player.Click(Wheel + "FreeButton");
            Assert.Equal("确定使用今天的免费机会抽奖一次吗?", Label("WheelTipsWindow/wheelLabel"));
            player.Click("WheelTipsWindow/SureButton");
            Assert.Equal(new[] { "Tool16" }, Children(Wheel + "ResultRoot"));
            Assert.Equal(225f, player.Find(Wheel + "Wheel/Pointer").transform.localEulerAngles.z, 1);
            Assert.Equal(11, ToolAmount(16));
            Assert.Equal("50", Label(Wheel + "OnceButton/OnceCostLabel"));
            Assert.DoesNotContain("FreeButton", player.Show("WheelWindow"));
            Assert.DoesNotContain("wheelWindowPaoPao", player.Show("MainWindow/Panel_TopLeft/topBtnGrid"));

            player.Click(Wheel + "TenButton");
            Assert.Equal("确定花费金券抽奖十次吗?", Label("WheelTipsWindow/wheelLabel"));
            player.Click("WheelTipsWindow/SureButton");
            Assert.Equal(new[] { "Tool6", "Tool601", "Tool9001", "Tool7" }, Children(Wheel + "ResultRoot"));
            Assert.Equal(315f, player.Find(Wheel + "Wheel/Pointer").transform.localEulerAngles.z, 1);
            Assert.Equal("5550", Label(Wheel + "BalanceLabel"));
            Assert.Equal("5550", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(9, ToolAmount(6));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ATurnCancelledInTheTipsSpendsNothingAndFreesTheButtons()
        {
            OpenWheel();
            player.Click(Wheel + "TenButton");
            Assert.False(player.Find(Wheel + "TenButton").GetComponent<BoxCollider>().enabled);
            player.Click("WheelTipsWindow/CancelButton");
            Assert.DoesNotContain("WheelTipsWindow", player.Show(null));
            Assert.True(player.Find(Wheel + "TenButton").GetComponent<BoxCollider>().enabled);
            Assert.True(player.Find(Wheel + "FreeButton").GetComponent<BoxCollider>().enabled);
            Assert.Empty(Children(Wheel + "ResultRoot"));
            Assert.Equal("6000", Label(Wheel + "BalanceLabel"));
            Assert.Equal(5, ToolAmount(6));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
