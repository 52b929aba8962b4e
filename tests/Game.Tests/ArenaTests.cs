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

        /// <summary>A tap on the challenge button of one of the opponents, whose rows share their name.</summary>
        void Challenge(int index)
        {
            player.Find(Opponents).transform.GetChild(index).Find("ChallengeButton").gameObject.SendMessage("OnClick");
            player.Settle();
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
            Assert.Equal(new[] { "leo", "kate" }, RankNames());
            player.Click("ArenaRankWindow/ReturnButton");

            player.Click(Arena + "BattleReportLog");
            Assert.Equal(new[] { "你挑战了dave,胜利了", "gina挑战了你,你守住了", "frank挑战了你,你失败了" },
                Texts<ArenaBattleReportButton>("ArenaBattleReportWindow/BattleReportRoot", b => b.BattleReportLabel));
            player.Click("ArenaBattleReportWindow/CloseBtn");

            FellowshipWindowControl welfare = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
            welfare.isFromWhereWindow = 1;
            player.Click(Arena + "GetReward");
            Assert.Equal(0, welfare.isFromWhereWindow);

            Challenge(0);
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
            Challenge(2);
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

            Challenge(0);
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
}
