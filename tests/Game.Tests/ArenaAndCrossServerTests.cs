using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The arena from the main window: the own rank and troop, the opponents, deploying, the rank and the battle log, buying challenges and a challenge.</summary>
    public class ArenaTests : GameTest
    {
        const string Arena = "ArenaWindow/";
        const string Opponents = Arena + "OpponentRoot";
        const string Troop = Arena + "MyToops/MyToopsRoot";
        const string Times = Arena + "ChallengTimes";

        void OpenArena(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_JingJiChang");
        }

        /// <summary>A tap on the challenge button of the Nth opponent, whose rows share their name.</summary>
        void Challenge(int n)
        {
            player.Click(Opponents + "/OpponentTemplate(Clone)#" + n + "/ChallengeButton");
        }

        string[] Texts<T>(string path, System.Func<T, UILabel> label) where T : Component
        {
            return player.Find(path).GetComponentsInChildren<T>().Select(b => label(b).text).ToArray();
        }

        string[] RankNames()
        {
            return Texts<ArenaRankPlayerInfoButton>("ArenaRankWindow/RankPanel/RankPlayerInfoButtonRoot", b => b.PlayerName);
        }

        void BuyAllTheDialogAllows()
        {
            player.Scroll("OptionDialogWindow/Buynum/CountScrollBar", 1);
        }

        [Fact]
        public void ErinDeploysHerTroopLooksAtTheRankAndTheLogAndWinsAChallenge()
        {
            OpenArena("erin");
            Assert.Equal("12", Label(Arena + "MyRank"));
            Assert.Equal("3/5", Label(Times));
            Assert.Equal(new[] { "LV.40" }, Texts<ArenaMyToopsButton>(Troop, b => b.Grade));
            Assert.Equal(new[] { "frank", "gina", "dave" }, Texts<ArenaOpponentButton>(Opponents, b => b.Name));
            Assert.DoesNotContain("MainWindow", player.Show(null));

            player.Click(Opponents + "/OpponentTemplate(Clone)");
            Assert.Equal("Lv.38    frank", Label(Arena + "OpponetInfoWindow/LevelAndName"));
            Assert.Equal(new[] { "LV.38", "LV.36" }, Texts<OpponentPlantButton>(Arena + "OpponetInfoWindow/PlantRoot", b => b.Grade));
            Assert.Equal("8700", Label(Arena + "OpponetInfoWindow/FightValue/numLabel"));
            player.Click(Arena + "OpponetInfoWindow");
            Assert.DoesNotContain("OpponetInfoWindow", player.Show(Arena.TrimEnd('/')));

            player.Click(Arena + "deployTroops");
            Assert.Equal("保存阵容", Label("PVZ_plantChoose/ButtonBegin/Label"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            player.Click("PVZ_plantChoose/ButtonBegin");
            Assert.DoesNotContain("PVZ_plantChoose", player.Show(null));
            Assert.Equal(new[] { "LV.40", "LV.50" }, Texts<ArenaMyToopsButton>(Troop, b => b.Grade));
            Assert.Equal("14000", Label(Arena + "FightPower/numLabel"));

            player.Click(Arena + "ArenaRank");
            Assert.Equal("12", Label("ArenaRankWindow/MyRankLabel"));
            Assert.Equal(new[] { "全部等级", "LV.10-LV.19", "LV.100-LV.120" }, new[] { "0", "10", "100" }.Select(n => Label("ArenaRankWindow/RankLevelButtonRoot/" + n + "/ButtonLabel")));
            Assert.Equal(new[] { "kate", "leo", "mia" }, RankNames());
            player.Click("ArenaRankWindow/RankLevelButtonRoot/30");
            Assert.Equal(new[] { "gina", "dave", "erin" }, RankNames());
            player.Click("ArenaRankWindow/OldRank");
            Assert.Equal(new[] { "frank", "dave", "erin" }, RankNames());
            player.Click("ArenaRankWindow/ReturnButton");

            player.Click(Arena + "BattleReportLog");
            Assert.Equal(new[] { "你挑战了dave,胜利了", "gina挑战了你,你守住了", "frank挑战了你,你失败了" },
                Texts<ArenaBattleReportButton>("ArenaBattleReportWindow/BattleReportRoot", b => b.BattleReportLabel));
            player.Click("ArenaBattleReportWindow/CloseBtn");

            FellowshipWindowControl welfare = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
            welfare.isFromWhereWindow = 1;
            player.Click(Arena + "GetReward");
            Assert.Equal(0, welfare.isFromWhereWindow);

            Challenge(1);
            player.Wait(20);
            Assert.Equal("frank", Label("BattleTitle/EnemyRoot/EnemyName"));
            Assert.Equal("挑战胜利,排名升至第8名", Label("BattleResultWindow/HintLabel"));
            player.Click("BattleResultWindow/Return");
            string screen = player.Show(null);
            Assert.DoesNotContain("BattleWindow", screen);
            Assert.DoesNotContain("MainWindow", screen);
            Assert.Equal(3, player.Find(Opponents).transform.childCount);
            Assert.Equal("LV.41", Texts<ArenaMyToopsButton>(Troop, b => b.Grade)[0]);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ALostChallengeKeepsTheRankAndStillRewards()
        {
            OpenArena("erin");
            Challenge(3);
            player.Wait(20);
            Assert.Equal("dave", Label("BattleTitle/EnemyRoot/EnemyName"));
            Assert.Contains("FailAnimation", player.Show("BattleResultWindow"));
            Assert.Equal("挑战失败,排名第12名", Label("BattleResultWindow/HintLabel"));
            Assert.Equal(2, player.Find("BattleResultWindow/RewardRoot/RewardItemRoot").transform.childCount);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ChallengeBooksFillTheChallengesUpToFiveAndNoFurther()
        {
            OpenArena("erin");
            GameManager.GetInstance().WareHouseManager.AddTool(8, 4);
            player.Click(Arena + "AddChallengeTimesButton");
            Assert.Equal("确定要使用竞技场挑战书吗?", Label("OptionDialogWindow/DescribeLabel"));
            BuyAllTheDialogAllows();
            Assert.Equal("2", Label("OptionDialogWindow/Buynum/Count"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("5/5", Label(Times));
            Assert.Equal(2, GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(8).ToolAmount);

            player.Click(Arena + "AddChallengeTimesButton");
            Assert.Equal("挑战次数已满", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void WithNoChallengesLeftAChallengeOffersToBuyAtMostFive()
        {
            OpenArena("alice");
            Assert.Equal("保存阵容", Label("PVZ_plantChoose/ButtonBegin/Label"));
            player.Click("PVZ_plantChoose/ButtonBegin");
            Assert.Equal(new[] { "LV.12" }, Texts<ArenaMyToopsButton>(Troop, b => b.Grade));
            Assert.Equal("0/5", Label(Times));

            Challenge(1);
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            Assert.Equal("确定要购买挑战次数吗?", Label("OptionDialogWindow/DescribeLabel"));
            BuyAllTheDialogAllows();
            Assert.Equal("5", Label("OptionDialogWindow/Buynum/Count"));
            Assert.Equal("50", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("5/5", Label(Times));
            Assert.Equal(1238, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

    /// <summary>The cross-server contest from the main window: the stage the server answers (hugo signs up, erin is in the preliminary, the others watch the final), its windows and the exploit shop.</summary>
    public class CrossServerTests : GameTest
    {
        const string Preliminary = "CrossServerPreliminaryWindow/";
        const string Ready = "CrossServerReadyAttack/";
        const string Final = "CrossServerFinalWindow/";
        const string Guesses = "CrossServerFinalGuessRewardWindow/";
        const string Model = "CrossServerWindowGuessModel/";
        const string Shop = "CrossServerShopWindow/";
        const string Banner = "MessageErrorLine/messageboxlabel";

        void OpenContest(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_KuaFuZhan");
        }

        /// <summary>An unknown name registers the new role, which has neither gold rolls nor VIP.</summary>
        void OpenContestAsNewRole()
        {
            LogIn("lily", "secret");
            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");
            player.Click("MainWindow/GroundRoot/Button_KuaFuZhan");
        }

        string[] Labels(string path, string child)
        {
            return player.Find(path).transform.Cast<Transform>().Select(t => t.Find(child).GetComponent<UILabel>().text).ToArray();
        }

        void Guess(int node, string side, string kind)
        {
            player.Click(Final + "Nodes/Node" + node);
            player.Click("CrossServerGuessWindow/User" + side + "/ButtonGuess" + side);
            player.Click(Model + kind);
        }

        [Fact]
        public void HugoSignsUpWithATeamFromTheChooser()
        {
            OpenContest("hugo");
            Assert.Equal("报名等级:25级\n报名截止:6月20日24:00\n初赛开始:6月21日10:00", Label("CrossServerSignUpWindow/RuleLabel"));
            Assert.Equal("2天7小时33分", Label("CrossServerSignUpWindow/TimeRoot/LeftTime"));
            player.Click("CrossServerSignUpWindow/SignUpButton");
            Assert.Equal("保存阵容", Label("PVZ_plantChoose/ButtonBegin/Label"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/0");
            player.Click("PVZ_plantChoose/ButtonBegin");

            Assert.Equal("报名成功", Label(Banner));
            string screen = player.Show(null);
            Assert.DoesNotContain("CrossServerSignUpWindow", screen);
            Assert.DoesNotContain("PVZ_plantChoose", screen);
            Assert.Equal(new[] { 70001 }, GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinBuysATimeWinsAFightLooksAtHerRanksRewardsAndMessagesAndChangesHerTeam()
        {
            OpenContest("erin");
            Assert.Equal("青铜赛区第3组", Label(Preliminary + "labelServer"));
            Assert.Equal("1260", Label(Preliminary + "labelIntegral"));
            Assert.Equal("X10", Label(Preliminary + "RewardRoot/labelAddCount"));
            Assert.DoesNotContain("MainWindow", player.Show(null));
            player.Click(Preliminary + "AddChallengingTimesButton");
            Assert.Equal("20", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("4", Label(Preliminary + "labelRemaining_challenges"));
            Assert.Equal(5980, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);

            player.Click(Preliminary + "FindButton");
            Assert.Equal("tom", Label(Ready + "playerObj/labelPName"));
            Assert.Equal("1180", Label(Ready + "playerObj/labelPIntegral"));
            Assert.Equal(new[] { "quality_3", "quality_2", "quality_1" }, Enumerable.Range(1, 3).Select(i => Sprite(Ready + "playerObj/PlayerOrgs/Org" + i + "/Quality")));
            Assert.Equal(new[] { "quality_15", "quality_6" }, Enumerable.Range(1, 2).Select(i => Sprite(Ready + "meObj/MeOrgs/Org" + i + "/Quality")));
            Assert.Equal(0, player.Find(Ready + "meObj/MeOrgs/Org3/Quality").GetComponent<UISprite>().alpha);
            player.Click(Ready + "Attack");
            player.Wait(20);
            Assert.Equal("tom", Label("BattleTitle/EnemyRoot/EnemyName"));
            Assert.Equal("积分+25", Label("BattleResultWindow/HintLabel"));
            Assert.Equal(2, player.Find("BattleResultWindow/MyBattleOrgRoot").transform.childCount);
            player.Click("BattleResultWindow/Return");
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            Assert.Equal("1260", Label(Preliminary + "labelIntegral"));
            Assert.Equal("2360", GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(60005).Hp.ToString());

            player.Click(Preliminary + "RankButton");
            Assert.Equal("5", Label("CrossServerPreliminaryInternalRankWindow/labelRank"));
            Assert.Equal(new[] { "dave", "ivy", "tom" }, Labels("CrossServerPreliminaryInternalRankWindow/LeftPanel/leftGroup/contentLeftGroup", "labelName"));
            player.Click("CrossServerPreliminaryInternalRankWindow/Checkbox_2");
            Assert.Equal(new[] { "1540", "1490" }, Labels("CrossServerPreliminaryInternalRankWindow/RightPanel/rightGroup/contentRightGroup", "labelIntegral"));
            player.Click("CrossServerPreliminaryInternalRankWindow/closeButton");

            player.Click(Preliminary + "RewardButton");
            Assert.Equal("我的排名:[ff0000]5[-]", Label("CrossServerPreliminaryAwardWindow/LabelDesc1"));
            Assert.Equal("第4名至第10名", Label("CrossServerPreliminaryAwardWindow/Range2/Rank"));
            player.Click("CrossServerPreliminaryAwardWindow/ButtonGet");
            player.Click("RewardWindow/OkButton");
            Assert.Equal("duihuan2", Sprite("CrossServerPreliminaryAwardWindow/ButtonGet/buttonIco"));
            Assert.Equal("400", Label(Preliminary + "labelMeritorious"));
            Assert.Equal(400, ToolAmount(850));
            player.Click("CrossServerPreliminaryAwardWindow/ButtonClose");

            player.Click(Preliminary + "NewsButton");
            Assert.Equal("[FFFFFF]你挑战了[-][FF0000]3区 tom[-][FFFFFF],获得胜利,积分[-][FF0000]+25[-]", Label("CrossServerMessageWindow/MessagePanel/MessageRoot/MessageTemplate(Clone)/Label"));
            player.Click("CrossServerMessageWindow/OKButton");
            player.Click(Preliminary + "RuleButton");
            Assert.Equal("初赛规则", Label("CrossServerRuleWindow/TitleLabel"));
            player.Click("CrossServerRuleWindow/OkButton");

            player.Click(Preliminary + "ChangeButton");
            Assert.Equal("0/4", Label("PVZ_plantChoose/battleplantNum"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            player.Click("PVZ_plantChoose/ButtonBegin");
            Assert.DoesNotContain("PVZ_plantChoose", player.Show(null));
            Assert.Equal(new[] { 60005 }, GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle());
            player.Click(Preliminary + "ReturnButton");
            Assert.Contains("MainWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceGuessesFromTheListClaimsARightGuessAndSeesTheRanksAndRewards()
        {
            OpenContest("alice");
            Assert.Equal("1区 dave", Label(Final + "Names/Name1"));
            Assert.Equal("7区 leo", Label(Final + "Names/Name8"));
            Assert.Equal(new[] { "09", "08", "07", "07" }, Enumerable.Range(1, 4).Select(i => Sprite(Final + "Nodes/Node" + i + "/Icon")));
            Assert.Equal(new Color32(255, 102, 0, 255), (Color32)player.Find(Final + "Lines/LineA1").GetComponent<UISprite>().color);

            player.Click(Final + "ButtonGuessReward");
            Assert.Equal(new[] { "ivy", "kate" }, Labels(Guesses + "AllPanel/contentAllRoot", "name_a"));
            player.Click(Guesses + "AllPanel/contentAllRoot/GuessGroupButtonTemplate(Clone)/ButtonToGuess");
            Assert.Equal("4区  ivy", Label("CrossServerGuessWindow/UserA/name_user_a"));
            Assert.Equal("9", Sprite("CrossServerGuessWindow/UserA/face_user_a"));
            Assert.Equal(3, player.Find("CrossServerGuessWindow/UserB/rootB").transform.childCount);
            player.Click("CrossServerGuessWindow/UserA/ButtonGuessA");
            Assert.Equal("500", Label(Model + "ButtonTop/costLabel2"));
            player.Click(Model + "ButtonTop");
            Assert.Equal("竞猜成功", Label(Banner));
            Assert.DoesNotContain("CrossServerGuessWindow", player.Show(null));

            player.Click(Guesses + "ButtonGuessed");
            Assert.Equal(new[] { "dave", "gina" }, Labels(Guesses + "GuessedPanel/contentGuessedRoot", "name_a"));
            player.Click(Guesses + "GuessedPanel/contentGuessedRoot/GuessGroupButtonTemplate(Clone)/ButtonReceiveReward");
            Assert.Equal("进化之种", Label("RewardWindow/contentBase/pageTemplate/Cell1/name"));
            Assert.Equal(5, ToolAmount(601));
            player.Click("RewardWindow/OkButton");
            Assert.Contains("ButtonHaveGuessed", player.Show(Guesses + "GuessedPanel/contentGuessedRoot/GuessGroupButtonTemplate(Clone)"));
            player.Click(Guesses + "ButtonGuessRank");
            Assert.Equal(new[] { "mia", "ned" }, Labels("CrossServerFinalGuessRankWindow/RankPanel/RankRoot", "name"));
            player.Click("CrossServerFinalGuessRankWindow/ButtonClose");
            player.Click(Guesses + "ButtonClose");

            player.Click(Final + "ButtonRankReward");
            Assert.Equal("我的名次:8", Label("CrossServerWindowRankReward/MyRankLabel"));
            Assert.Equal(new[] { "功勋 X200", "进化之种 X10", "高级挑战书 X1" }, Enumerable.Range(1, 3).Select(i => Label("CrossServerWindowRankReward/Tools/Tool" + i + "/Name") + " " + Label("CrossServerWindowRankReward/Tools/Tool" + i + "/Num")));
            player.Click("CrossServerWindowRankReward/ButtonClose");
            player.Click(Final + "ButtonRule");
            Assert.Equal("决赛规则", Label("CrossServerRuleWindow/TitleLabel"));
            player.Click("CrossServerRuleWindow/OkButton");
            player.Click(Final + "ButtonBack");
            Assert.DoesNotContain("CrossServerFinalWindow", player.Show(null));
            Assert.Contains("MainWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheExploitShopSellsForExploitAndTheShopsDoNotMixUp()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Shop");
            player.Click("PVZ_WindowStore/Button_CloseBtn");
            player.Click("MainWindow/GroundRoot/Button_KuaFuZhan");
            player.Click(Preliminary + "MeritorioButton");
            Assert.DoesNotContain("PVZ_WindowStore", player.Show(null));
            Assert.Equal("功勋商店", Label(Shop + "ShopTitleLabel"));
            Assert.Equal(new[] { "进化之种", "高级挑战书", "一级红宝石" }, player.Find(Shop + "content/shopContent/pageTemplate").GetComponentsInChildren<AddShopCard>().Select(c => c.m_CardName.text));
            Assert.Equal("300", Label(Shop + "WealthRoot/RemainMoeny"));
            player.Click(Shop + "content/shopContent/pageTemplate/Cell1");
            player.Click("PVZ_WindowPopup/Btn_Buy");
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("购买成功", Label(Banner));
            Assert.Equal("240", Label(Shop + "WealthRoot/RemainMoeny"));
            Assert.Equal(22, ToolAmount(601));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheShopStillLoadsWhenTheExploitShopWasOpenedFirstAndTooLittleExploitBuysNothing()
        {
            OpenContest("alice");
            player.Click(Final + "ButtonExploitStore");
            Assert.Equal("120", Label(Shop + "WealthRoot/RemainMoeny"));
            player.Click(Shop + "content/shopContent/pageTemplate/Cell3");
            player.Click("PVZ_WindowPopup/Btn_Buy");
            Assert.Equal("功勋不足", Label(Banner));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            player.Click("PVZ_WindowPopup/Btn_Cancel");
            player.Click(Shop + "Button_CloseBtn");
            player.Click(Final + "ButtonBack");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Shop");
            Assert.Equal(4, player.Find("PVZ_WindowStore/content/shopContent/pageTemplate").GetComponentsInChildren<AddShopCard>().Length);
        }

        [Fact]
        public void AGuessAboveTheFreeOneNeedsGoldRollsAndATopGuessVipTwo()
        {
            OpenContestAsNewRole();
            Guess(3, "A", "ButtonAdvance");
            Assert.Equal("金券不足,无法竞猜", Label(Banner));
            player.Click(Model + "ButtonTop");
            Assert.Equal("成为VIP", Label("CrossServerWindowGuessTop/Button/buttonLabel"));
            player.Click("CrossServerWindowGuessTop/ButtonClose");
            player.Click(Model + "ButtonNormal");
            Assert.Equal("竞猜成功", Label(Banner));

            Restart();
            OpenContest("alice");
            Guess(4, "B", "ButtonTop");
            Assert.Equal("金券不足,无法竞猜", Label(Banner));
            Assert.DoesNotContain("CrossServerWindowGuessTop", player.Show(null));
            Assert.Equal("11", Sprite("CrossServerGuessWindow/UserA/face_user_a"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AFinalNodeGuessesWhileOpenIsShutWhilePlayedAndReplaysWhenDone()
        {
            OpenContest("alice");
            Assert.False(player.Find(Final + "Nodes/Node2").GetComponent<BoxCollider>().enabled);
            player.Click(Final + "Nodes/Node2");
            Assert.DoesNotContain("CrossServerGuessWindow", player.Show(null));
            player.Click(Final + "Nodes/Node4");
            Assert.Equal("2区  kate", Label("CrossServerGuessWindow/UserA/name_user_a"));
            player.Click("CrossServerGuessWindow/ButtonClose");

            player.Click(Final + "Nodes/Node1");
            player.Wait(15);
            Assert.Equal(new[] { "dave", "frank" }, new[] { Label("BattleTitle/MyRoot/MyName"), Label("BattleTitle/EnemyRoot/EnemyName") });
            Assert.Equal("frank", Label("BattleResultWindow/CrossServerRoot/CrossServerPlayerRoot/DefenderName"));
            Assert.Contains("AssailantWin", player.Show("BattleResultWindow/CrossServerRoot"));
            Assert.Contains("WatchAgain", player.Show("BattleResultWindow"));
            Assert.Equal("2/2", Label("BattleTitle/HuiHeLabel"));
            player.Click("BattleResultWindow/WatchAgain");
            player.Wait(15);
            Assert.Equal("2/2", Label("BattleTitle/HuiHeLabel"));
            player.Click("BattleResultWindow/Return");
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            Assert.Equal("1区 dave", Label(Final + "Names/Name1"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
