using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The garden from the main window: putting plants in by a tap or a drag, watering and recalling them, the reward box,
    /// the VIP rules and friends' gardens; then the cell rules.</summary>
    public class GardenTests : GameTest
    {
        const string Garden = "GardenWindow/";
        const string Cells = Garden + "gardenPosition/Cell";
        const string Drawer = "GardenWareHouseWindow/MyPlantInWareHouse/Panel/myPlant_offset/";
        const string Waterings = "titleWindow/ChallengeRoot/ChallengeNumLable";

        void OpenGarden(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_HuaYuan");
        }

        /// <summary>The model standing in a cell, or null.</summary>
        string Model(int cell)
        {
            PVZ_organisms_ctrl model = player.Find(Cells + cell + "/OrgPosition").GetComponentInChildren<PVZ_organisms_ctrl>();
            return model == null ? null : model.name;
        }

        string Land(int cell)
        {
            return player.Find(Cells + cell + "/LandBg").GetComponent<UISprite>().spriteName;
        }

        /// <summary>A tap on the plant in a cell, then a button of its popup.</summary>
        void PopUp(int cell, string button)
        {
            player.Click(Cells + cell + "/OrgPosition/gardenPlantTemplate(Clone)/Bg");
            player.Click(Cells + cell + "/OrgFunctionButtonRoot/" + button);
        }

        void OpenDrawer()
        {
            player.Click(Garden + "RightBottomButtons/Button_PutInPlant");
        }

        [Fact]
        public void ErinPutsOnePlantInByATapAndAnotherByADrag()
        {
            OpenGarden("erin");
            Assert.Equal("3级花园", Label(Garden + "GrandLevel/gardenLevel"));
            Assert.Equal("1002(Clone)", Model(0));
            Assert.Equal("1001(Clone)", Model(4));
            Assert.Equal("1101(Clone)", Model(11));

            OpenDrawer();
            Assert.Equal("Lv.40", Label(Drawer + "60001/plantLevel"));
            player.Click(Drawer + "60001");
            Assert.Equal("1002(Clone)", Model(5));
            player.Drag(Drawer + "60005", Cells + "10/LandBg/cellBG10");
            Assert.Equal("1002(Clone)", Model(10));
            Assert.Equal(new[] { "60004", "60016" }, player.Find(Drawer.TrimEnd('/')).GetComponentsInChildren<GardenMyPlantContent>().Select(p => p.name));
            Assert.Equal(new[] { 60001, 60002, 60003, 60005 }, GameManager.GetInstance().WareHouseManager.GetOrgIdsInGarden().OrderBy(id => id));

            player.Click("GardenWareHouseWindow/CloseBtn");
            Assert.DoesNotContain("LandBg", player.Show(Garden + "gardenPosition"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinWatersOnePlantThenAllAndRecallsOneThenAll()
        {
            OpenGarden("erin");
            Assert.Equal("8/10", Label(Waterings));
            PopUp(4, "WaterButton");
            Assert.Equal("7/10", Label(Waterings));
            Assert.Equal("500200", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(1f, player.Find(Cells + "4/OrgPosition/gardenPlantTemplate(Clone)/blood").GetComponent<UISlider>().sliderValue);

            player.Click(Garden + "RightBottomButtons/Button_Watering");
            Assert.Equal("5/10", Label(Waterings));
            Assert.Equal("500600", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.DoesNotContain("Watering", player.Show(Garden + "gardenPosition"));
            player.Click(Garden + "RightBottomButtons/Button_Watering");
            Assert.Equal("没有需要浇水的植物", Label("MessageErrorLine/messageboxlabel"));

            PopUp(11, "CallbackButton");
            Assert.Null(Model(11));
            player.Click(Garden + "RightBottomButtons/Button_RecyclePlant");
            Assert.Equal("植物已全部收回仓库", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("1002(Clone)", Model(0));
            Assert.Null(Model(4));
            Assert.Empty(GameManager.GetInstance().WareHouseManager.GetOrgIdsInGarden());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheRewardBoxPaysOutAndTheVipRulesListTheGardenLevels()
        {
            OpenGarden("erin");
            player.Click(Garden + "LeftBottomButtons/Button_GrandBox");
            Assert.Equal("3600/20000", Label("GardenRewardWindow/RewardGold"));
            Assert.Equal("2/8", Label("GardenRewardWindow/RewardTreasure"));
            player.Click("GardenRewardWindow/ReceiveRewardButton");
            Assert.Equal("领取成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("0/20000", Label("GardenRewardWindow/RewardGold"));
            Assert.Equal("503600", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(2, GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(2041).ToolAmount);
            player.Click("GardenRewardWindow/CloseButton");

            player.Click(Garden + "GrandLevel");
            Assert.Equal("VIP3", Label("GardenVipRulesWindow/VipRuleItemRoot/3/Condition"));
            Assert.Equal("2.00W", Label("GardenVipRulesWindow/VipRuleItemRoot/3/CoinContain"));
            Assert.Equal(4, player.Find("GardenVipRulesWindow/VipRuleItemRoot").transform.childCount);
            player.Click("GardenVipRulesWindow/ButtonClose");
            Assert.DoesNotContain("GardenVipRulesWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinVisitsHerFriendsGardensFromTheSidePanelAndTheArrowsAndGoesBack()
        {
            OpenGarden("erin");
            player.Click("FriendBoxWindow/rootTrans/moveButton");
            player.Click("FriendBoxWindow/rootTrans/content/0");
            Assert.Equal("bob", Label("FriendTitleWindow/FriendName"));
            Assert.Equal("1/5", Label("FriendTitleWindow/ShowInfoNumLable"));
            Assert.DoesNotContain("titleWindow", player.Show(null));
            Assert.Equal("1002(Clone)", Model(0));
            Assert.Equal("1001(Clone)", Model(4));

            player.Click(Garden + "Next_FriendGarden");
            player.Click(Garden + "Next_FriendGarden");
            Assert.Equal("carol", Label("FriendTitleWindow/FriendName"));
            player.Click(Garden + "Next_FriendGarden");
            Assert.Equal("已经是最后一位好友", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Garden + "Last_FriendGarden");
            player.Click(Garden + "Last_FriendGarden");
            Assert.Equal("8/10", Label(Waterings));
            Assert.DoesNotContain("FriendTitleWindow", player.Show(null));
            player.Click(Garden + "Last_FriendGarden");
            Assert.Equal("已经是第一个了", Label("MessageErrorLine/messageboxlabel"));

            player.Click(Garden + "LeftBottomButtons/Button_GoBack");
            Assert.Contains("MainWindow", player.Show(null));
            Assert.DoesNotContain("GardenWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ATwoCellPlantDoesNotStartInTheLastColumnAndBothItsCellsAreFreeAfterItsRecall()
        {
            OpenGarden("alice");
            OpenDrawer();
            player.Drag(Drawer + "50003", Cells + "5/LandBg/cellBG5");
            Assert.Null(Model(5));
            Assert.Equal("red", Land(5));
            Assert.Equal("Lv.11", Label(Drawer + "50003/plantLevel"));

            player.Drag(Drawer + "50003", Cells + "4/LandBg/cellBG4");
            Assert.Equal("1201(Clone)", Model(4));
            Assert.Equal("double", player.Find(Cells + "4/OrgPosition/gardenPlantTemplate(Clone)/FlowerPot").GetComponent<UISprite>().spriteName);
            Assert.Equal("red", Land(5));
            player.Click("GardenWareHouseWindow/CloseBtn");
            OpenDrawer();
            player.Click("GardenWareHouseWindow/CloseBtn");

            PopUp(4, "CallbackButton");
            OpenDrawer();
            Assert.Equal("green", Land(4));
            Assert.Equal("green", Land(5));
            player.Drag(Drawer + "50003", Cells + "4/LandBg/cellBG4");
            Assert.Equal("1201(Clone)", Model(4));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void OwnPlantsGoInTheOwnColumnsAndVisitorsOnlyOnTheFriendsLand()
        {
            OpenGarden("erin");
            OpenDrawer();
            Assert.DoesNotContain("cellBG2", player.Show(Garden + "gardenPosition"));
            player.Drag(Drawer + "60016", Cells + "2");
            Assert.Null(Model(2));

            player.Click("GardenWareHouseWindow/CloseBtn");
            player.Click(Garden + "Next_FriendGarden");
            OpenDrawer();
            Assert.Equal(new[] { "red", "green", "red", "red" }, Enumerable.Range(0, 4).Select(Land));
            Assert.Equal("red", Land(6));
            Assert.DoesNotContain("cellBG4", player.Show(Garden + "gardenPosition"));
            player.Drag(Drawer + "60016", Cells + "2/LandBg/cellBG2");
            Assert.Null(Model(2));
            player.Click(Drawer + "60016");
            Assert.Equal("1002(Clone)", Model(1));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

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

            player.Hold(Sign + "Calendar/7");
            Assert.Equal("金券", Label(Sign + "Calendar/7/PVZ_activity_showTips/Name"));
            Assert.Equal("签到第7天可领取", Label(Sign + "Calendar/7/PVZ_activity_showTips/Condition"));
            player.Release();
            Assert.DoesNotContain("PVZ_activity_showTips", player.Show(null));

            player.Hold(Sign + "List/F");
            Assert.Equal("连续签到6天可领取", Label(Sign + "List/F/PVZ_activity_showTips/Condition"));
            player.Release();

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
        public void ErinTurnsTheWheelFreeThenTenTimesAndGetsTheToolsWon()
        {
            OpenWheel();
            Assert.Equal(new[] { "Tool6", "Tool7", "Tool499", "Tool16", "Tool17", "Tool601", "Tool9001", "Tool885" }, Children(Wheel + "Wheel/RewardRoot"));
            Assert.Equal("450", Label(Wheel + "TenButton/TenCostLabel"));
            Assert.DoesNotContain("OnceButton", player.Show("WheelWindow"));

            player.Click(Wheel + "FreeButton");
            Assert.Equal("确定使用今天的免费机会抽奖一次吗?", Label("WheelTipsWindow/wheelLabel"));
            player.Click("WheelTipsWindow/SureButton");
            Assert.Equal(new[] { "Tool16" }, Children(Wheel + "ResultRoot"));
            Assert.Equal(11, ToolAmount(16));
            Assert.Equal("50", Label(Wheel + "OnceButton/OnceCostLabel"));
            Assert.DoesNotContain("FreeButton", player.Show("WheelWindow"));
            Assert.DoesNotContain("wheelWindowPaoPao", player.Show("MainWindow/Panel_TopLeft/topBtnGrid"));

            player.Click(Wheel + "TenButton");
            Assert.Equal("确定花费金券抽奖十次吗?", Label("WheelTipsWindow/wheelLabel"));
            player.Click("WheelTipsWindow/SureButton");
            Assert.Equal(new[] { "Tool6", "Tool601", "Tool9001", "Tool7" }, Children(Wheel + "ResultRoot"));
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

    /// <summary>The new player's tutorial: a role made in the register window is led through the first battle, the garden, the evolve
    /// and the friend hunt on the tutorial's own data, each step on the game's own messages; then the skip.</summary>
    public class TutorialTests : GameTest
    {
        const string Guide = "NewPlayerGuideWindow";
        const string Words = Guide + "/leftWords/typeWriterWords";
        const string Drawer = "GardenWareHouseWindow/MyPlantInWareHouse/Panel/myPlant_offset/";
        const string Cells = "GardenWindow/gardenPosition/Cell";
        const string Bottom = "MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/";

        void Register()
        {
            LogIn("lily", "pw2");
            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");
        }

        void Next(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                player.Click(Guide);
            }
        }

        /// <summary>From the welcome through the canned battle, lost, and the talk after it, to the garden button.</summary>
        void ToTheGarden()
        {
            Register();
            Assert.Equal("欢迎来到植物的世界！我是蓝公主，让我带你熟悉这里吧。", Label(Words));
            Next(2);
            player.Wait(20);
            Assert.Contains("FailAnimation", player.Show("BattleResultWindow"));
            player.Click("BattleResultWindow/Return");
            Assert.Equal("哈哈哈，小小的植物也想挡住我的僵尸大军？", Label(Guide + "/rightWords/dukeWords"));
            Next(3);
            Assert.Equal("战斗掉落了碎片，已经放进仓库了。我们先去花园看看吧！", Label(Words));
            Next();
        }

        string Model(int cell)
        {
            PVZ_organisms_ctrl model = player.Find(Cells + cell + "/OrgPosition").GetComponentInChildren<PVZ_organisms_ctrl>();
            return model == null ? null : model.name;
        }

        [Fact]
        public void ANewRoleIsLedThroughTheGardenTheEvolveAndTheFriendHuntToTheEnd()
        {
            ToTheGarden();
            // A faked answer is delivered before its request is sent; that request must then never be sent.
            List<NetRequestNode> faked = new List<NetRequestNode>();
            GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent((node, state) => { if (node.netNode == null) faked.Add(node); });
            player.Click("MainWindow/GroundRoot/Button_HuaYuan");
            Assert.Equal("这是你的花园，点击花盆把植物种进去吧。", Label(Words));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_PutInPlant");
            player.Click(Drawer + "345949");
            player.Click(Drawer + "345950");
            Assert.Equal("1101(Clone)", Model(4));
            Assert.Equal("1001(Clone)", Model(5));
            player.Click("GardenWareHouseWindow/CloseBtn");
            Assert.Equal("植物种好了，点击浇水让它们长得更好吧。", Label(Words));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_Watering");
            Assert.Equal("1/3", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_RecyclePlant");
            Assert.Null(Model(4));
            player.Click("GardenWindow/LeftBottomButtons/Button_GoBack");
            Assert.Equal("花园学会了，接下来去强化工厂让植物变强吧！", Label(Words));

            Next();
            player.Click(Bottom + "Button_Intensify");
            Assert.Equal("选择紫爱花", Label(Guide + "/textRoot/textLabel"));
            player.Click("CompoundWindow/contentBase/pageTemplate/Cell2");
            player.Click("CompoundWindow/evolvePanel/OneKeyButton1");
            Assert.Equal("确定花费10点券一键进化紫爱花吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("植物成功进化为紫魅花", Label("PlantChangeWindow/titleName"));
            player.Click("PlantChangeWindow/ButtonSure");
            player.Click("CompoundWindow/ButtonClose");
            Assert.Equal("植物变强了，去好友的狩猎场打僵尸吧！", Label(Words));

            Next();
            player.Click("MainWindow/GroundRoot/Button_ShouLieChang");
            player.Click("HuntingGrounds/FriendButton");
            player.Click("CaveWindow/CaveRoot/Cave1/PVZ_caveButton1");
            Assert.Equal("依次选择两只植物出战", Label(Guide + "/textRoot/textLabel"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/0");
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            Assert.Equal("2/2", Label("PVZ_plantChoose/battleplantNum"));
            player.Click("PVZ_plantChoose/ButtonBegin");
            player.Wait(20);
            Assert.Contains("ScuessAnimation", player.Show("BattleResultWindow"));
            Assert.Equal(new[] { "进化之种", "时光沙" }, player.Find("BattleResultWindow/RewardRoot/RewardItemRoot").GetComponentsInChildren<UILabel>()
                .Where(l => l.name == "RewardName").Select(l => l.text));
            player.Click("BattleResultWindow/Return");
            player.Click("CaveWindow/backButton");
            Assert.Equal("恭喜你完成了新手引导，去任务里看看吧！", Label(Words));

            Next();
            string screen = player.Show(null);
            Assert.DoesNotContain(Guide, screen);
            Assert.Contains("PVZ_WindowTask", screen);
            Assert.Equal(0, GameManager.GetInstance().PlayerManager.playerInfo.is_new);
            Assert.Equal(164, GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(50102).Pid);
            Assert.Null(GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(345950));
            Assert.Equal(new[] { 300, 303, 303, 301, 304, 577, 580, 450, 1000, 1001, 584, 450 }, faked.Select(node => node.ID));
            Assert.All(faked, node => Assert.Null(node.netNode));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheSkipEndsTheTutorialAndTheServerAnswersAgain()
        {
            ToTheGarden();
            player.Click(Guide + "/SkipLabel");
            Assert.DoesNotContain(Guide, player.Show(null));
            Assert.Equal(0, GameManager.GetInstance().PlayerManager.playerInfo.is_new);
            // The tutorial's own garden (no watering yet) is no longer served: the garden is the server's.
            player.Click("MainWindow/GroundRoot/Button_HuaYuan");
            Assert.Equal("2/3", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            player.Click("GardenWindow/LeftBottomButtons/Button_GoBack");
            Assert.DoesNotContain(Guide, player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
