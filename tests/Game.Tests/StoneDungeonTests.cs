using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The stone dungeons from the main window: the chapters, the caves and their stars, the fight, the star boxes and rank, bought counts.</summary>
    public class StoneDungeonTests : GameTest
    {
        const string Caves = "StoreFuBenCaveWindow/root/Content/Caves/";
        const string Stars = "WindowStoneDungeonsXingReward/";

        void OpenChapters(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_FuBen");
            player.Click("FuBenChooseWindow/ButtonStone");
        }

        void OpenChapterOne()
        {
            OpenChapters("erin");
            player.Click("WindowStoneDungeons/1");
        }

        int Tool(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }

        string[] Sprites(string path)
        {
            return player.Find(path).GetComponentsInChildren<UISlicedSprite>().Where(s => s.enabled).Select(s => s.spriteName).ToArray();
        }

        /// <summary>Holds a finger on a button until its tips open, reads them, and lifts it (NGUI then sends the click).</summary>
        T Held<T>(string path) where T : Component
        {
            GameObject button = player.Find(path);
            button.SendMessage("OnPress", true);
            player.Wait(0.5f);
            T tips = button.GetComponentInChildren<T>();
            button.SendMessage("OnPress", false);
            player.Click(path);
            return tips;
        }

        [Fact]
        public void ErinClaimsAFirstThroughAwardAndWinsTheBossCaveOnThreeStars()
        {
            OpenChapters("erin");
            Assert.Equal("12/36", Label("WindowStoneDungeons/1/labelroot/strnum"));
            Assert.Equal("0/36", Label("WindowStoneDungeons/2/labelroot/strnum"));
            Assert.DoesNotContain("labelroot", player.Show("WindowStoneDungeons/3"));
            Assert.Equal("8", Label("WindowStoneDungeons/TiaoZhanCountLabel"));

            player.Click("WindowStoneDungeons/1");
            Assert.DoesNotContain("WindowStoneDungeons", player.Show(null));
            Assert.Equal("12/36", Label("StoreFuBenCaveWindow/starcount"));
            Assert.Equal(12, player.Find(Caves.TrimEnd('/')).GetComponentsInChildren<ButtonStoneDungeonsEachCave>().Length);
            Assert.Equal(new[] { "xing", "xing", "1" }, Sprites(Caves + "ButtonEachCave03"));

            player.Click(Caves + "ButtonEachCave05");
            Assert.Equal("进化之种", Label("RewardWindow/contentBase/pageTemplate/Cell1/name"));
            player.Click("RewardWindow/OkButton");
            Assert.Equal(25, Tool(601));

            player.Click(Caves + "ButtonEachCave06");
            Assert.Equal(new[] { "OneStar" }, player.Find("PVZ_plantChoose/HardTypeRoot/starModel").GetComponentsInChildren<UISprite>().Select(s => s.name));
            player.Click("PVZ_plantChoose/HardTypeRoot/starModel/ButtonAdd");
            player.Click("PVZ_plantChoose/HardTypeRoot/starModel/ButtonAdd");
            Assert.Contains("ThreeStar", player.Show("PVZ_plantChoose/HardTypeRoot/starModel"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            player.Click("PVZ_plantChoose/ButtonBegin");
            player.Wait(20);
            Assert.Equal("石碑1-6", Label("BattleTitle/BossRoot/BossName"));
            Assert.Contains("ScuessAnimation", player.Show("BattleResultWindow"));
            player.Click("BattleResultWindow/Return");
            Assert.Equal("8", Label("StoreFuBenCaveWindow/count"));
            Assert.DoesNotContain("BattleWindow", player.Show(null));

            player.Click("StoreFuBenCaveWindow/ButtonXingRank");
            ButtonStoneDungeonsXingRankItem[] rows = player.Find("WindowStoneDungeonsXingRank/RankItemRoot").GetComponentsInChildren<ButtonStoneDungeonsXingRankItem>();
            Assert.Equal(new[] { "1 carol 36", "2 bob 30", "4 erin 12" }, rows.Select(r => r.OrderLabel.text + " " + r.NameLabel.text + " " + r.XingNumLabel.text));
            Assert.False(rows[1].VipIco.gameObject.activeInHierarchy);
            Assert.Equal("12", Label("WindowStoneDungeonsXingRank/MyStarLevel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void HoldingAChapterOrACaveShowsItsTips()
        {
            OpenChapters("erin");
            WindowStoneDungeonsTip chapter = Held<WindowStoneDungeonsTip>("WindowStoneDungeons/3");
            Assert.Equal(new[] { "熔岩峡谷", "通关第2章后开启" }, new[] { chapter.Name.text, chapter.Condition.text });
            Assert.False(Held<WindowStoneDungeonsTip>("WindowStoneDungeons/1").Condition.enabled);

            player.Click("WindowStoneDungeons/1");
            WindowStoneDungeonsCaveTips cave = Held<WindowStoneDungeonsCaveTips>(Caves + "ButtonEachCave06");
            Assert.Equal("荒芜石林6", cave.Name.text);
            Assert.True(cave.BossSignal.enabled);
            Assert.Equal("必定掉落:\n[46EA0C]      进化之种x2", cave.DiaoLuoMust.text);
            Assert.False(cave.RewardFirst.enabled);
            Assert.Equal("首次通关奖励:\n[46EA0C]      进化之种x5", Held<WindowStoneDungeonsCaveTips>(Caves + "ButtonEachCave05").RewardFirst.text);
            Assert.DoesNotContain("WindowStoneDungeonsCaveTips", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void StarBoxesShowClaimedClaimableAndLockedAndTheClaimableOneGivesItsTools()
        {
            OpenChapterOne();
            player.Click("StoreFuBenCaveWindow/ButtonXingReward");
            Assert.Equal("12", Label(Stars + "xingNumLabel"));
            Assert.Equal(new[] { "box", "geted" }, Sprites(Stars + "Box01"));
            Assert.Equal(new[] { "box", "arrow" }, Sprites(Stars + "Box02"));
            Assert.Equal(new[] { "box" }, Sprites(Stars + "Box03"));
            Assert.False(player.Find(Stars + "ButtonGetRewards").GetComponent<Collider>().enabled);

            player.Click(Stars + "Box03");
            Assert.Equal(new[] { "duihuan0" }, Sprites(Stars + "ButtonGetRewards"));
            player.Click(Stars + "Box02");
            Assert.Equal("青铜宝箱 x1", Label(Stars + "Award1/Name") + " " + Label(Stars + "Award1/Num"));
            player.Click(Stars + "ButtonGetRewards");
            player.Click("RewardWindow/OkButton");
            Assert.Equal(new[] { 4, 25 }, new[] { Tool(301), Tool(601) });

            player.Click(Stars + "ButtonClose");
            player.Click("StoreFuBenCaveWindow/ButtonXingReward");
            Assert.Equal("进化之种", Label(Stars + "Award1/Name"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void CountsCostTenGoldRollsEachUpToTheDayLimit()
        {
            OpenChapterOne();
            player.Click("StoreFuBenCaveWindow/ButtonAddUseBook");
            Assert.Equal("10", Label("OptionDialogWindow/PriceRoot/Price"));
            for (int i = 0; i < 6; i++)
            {
                player.Click("OptionDialogWindow/Buynum/AddCountButton");
            }
            Assert.Equal("5", Label("OptionDialogWindow/Buynum/Count"));
            Assert.Equal("50", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("13", Label("StoreFuBenCaveWindow/count"));
            Assert.Equal(5950, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);

            player.Click("StoreFuBenCaveWindow/ButtonAddUseBook");
            Assert.Equal("今日购买次数已达上限", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
        }

        [Fact]
        public void TooFewGoldRollsBuyNoCountAndNoCountLeftFightsNoCave()
        {
            OpenChapterOne();
            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = 9;
            player.Click("StoreFuBenCaveWindow/ButtonAddUseBook");
            Assert.Equal("金券不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));

            player.Find("StoreFuBenCaveWindow").GetComponent<StoreFuBenCaveWindow>().Count = 0;
            player.Click(Caves + "ButtonEachCave06");
            Assert.Equal("挑战次数不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PVZ_plantChoose", player.Show(null));
        }

        [Fact]
        public void AliceIsTooLowForTheStoneDungeons()
        {
            LogIn("alice", "secret");
            player.Click("MainWindow/GroundRoot/Button_FuBen");
            Assert.Equal("5", Label("FuBenChooseWindow/ButtonWorld/ChallengeCount"));
            player.Click("FuBenChooseWindow/ButtonStone");
            Assert.Equal("秘境副本20级开放", Label("FuBenChooseWindow/ButtonStone/OpenLevel"));
            Assert.DoesNotContain("WindowStoneDungeons", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
