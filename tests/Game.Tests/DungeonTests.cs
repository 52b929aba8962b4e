using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world dungeons from the main window: the map and its caves, the fight, the awards, the rank and the challenge times.</summary>
    public class WorldDungeonTests : GameTest
    {
        const string Map = "PVZ_window_dungeons/";
        const string Caves = Map + "root/view/mobile0/";
        const string Battle = "PVZ_window_dungeonsBattle/";

        void OpenMap(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_FuBen");
            player.Click("FuBenChooseWindow/ButtonWorld");
        }

        string[] Windows()
        {
            return player.Show(null).Split('\n').Where(l => l.Length > 0 && l[0] != ' ').ToArray();
        }

        int ToolCount(int id)
        {
            MyToolInfo tool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id);
            return tool == null ? 0 : tool.ToolAmount;
        }

        [Fact]
        public void ErinFightsABossCaveOfTheWorldMapAndComesBackToIt()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/GroundRoot/Button_FuBen");
            Assert.Equal("5", Label("FuBenChooseWindow/ButtonWorld/ChallengeCount"));
            player.Click("FuBenChooseWindow/ButtonWorld");
            Assert.Equal(new[] { "PVZ_window_dungeons" }, Windows());
            Assert.Equal("僵尸农场", Label(Map + "Sencename"));
            Assert.Equal("今日剩余挑战次数:5", Label(Map + "count"));
            Assert.Equal(new[] { "guanqia1", "guanqia2", "guanqia3", "guanqia4" }, player.Find(Caves.TrimEnd('/')).GetComponentsInChildren<PVZ_button_FubenGuanqia>().Select(c => c.name));
            player.Click(Map + "mapButton/map3");
            Assert.Equal("冰封雪原", Label(Map + "Sencename"));
            Assert.Contains("guanqia33", player.Show(Map + "root/view/mobile1"));
            player.Click(Map + "mapButton/map0");

            player.Click(Caves + "guanqia2");
            Assert.Equal("僵尸营地", Label(Battle + "cavaname"));
            Assert.Equal("3", Label(Battle + "Boss/bosscount"));
            player.Click(Battle + "monsterList/PVZ_dungeonMonster(Clone)");
            PVZ_window_tipsOfPlants monster = Hidden<PVZ_window_tipsOfPlants>(Battle + "monsterList");
            Assert.Equal(new[] { "路障僵尸", "生命:800" }, new[] { monster.plantName.text, monster.hp.text });
            player.Click(Battle + "root/Child/box");
            Assert.Equal(new[] { "青铜宝箱", "时光沙" }, Hidden<PVZ_window_fubenbox_tips>(Battle + "root/Child").tools.Take(2).Select(l => l.text));
            player.Click(Battle + "Boss/add_bossNum");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("4", Label(Battle + "Boss/bosscount"));
            Assert.Equal(0, ToolCount(613));

            player.Click(Battle + "battleStar");
            Assert.Equal("4", Label("PVZ_plantChoose/ShengYuCount/challengeNum"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            player.Click("PVZ_plantChoose/ButtonBegin");
            player.Wait(20);
            Assert.Contains("ScuessAnimation", player.Show("BattleResultWindow"));
            player.Click("BattleResultWindow/Return");
            Assert.Equal("当前进度:30", Label(Map + "finish"));
            Assert.DoesNotContain("BattleWindow", player.Show(null));

            player.Click(Map + "backButton");
            Assert.DoesNotContain("PVZ_window_dungeons", Windows());
            Assert.Contains("MainWindow", Windows());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheAwardWindowClaimsTheFirstBoxIntoTheRewardWindowAndShowsTheMedals()
        {
            OpenMap("erin");
            player.Click(Map + "jiangli");
            Assert.Equal("30", Label("PVZ_window_dungeonAward/currentfinish"));
            Assert.Equal("进度已达15,可以领取奖励", Label("PVZ_window_dungeonAward/tipsText"));
            Assert.Equal(new[] { "进化之种", "青铜宝箱" }, player.Find("PVZ_window_dungeonAward/root").GetComponentsInChildren<UILabel>().Where(l => l.name == "name").Select(l => l.text));
            player.Click("PVZ_window_dungeonAward/box3");
            player.Click("PVZ_window_dungeonAward/box0");
            Assert.Equal(new[] { "进化之种", "青铜宝箱" }, player.Find("PVZ_window_dungeonAward/root").GetComponentsInChildren<UILabel>().Where(l => l.name == "name").Select(l => l.text));
            player.Click("PVZ_window_dungeonAward/ButtonAward");
            Assert.Equal("5", Label("RewardWindow/contentBase/pageTemplate/Cell1/Num"));
            player.Click("RewardWindow/OkButton");
            Assert.Equal(25, ToolCount(601));
            Assert.Equal(4, ToolCount(301));

            player.Click("PVZ_window_dungeonAward/AwardMedal");
            Assert.Equal("5", Label("PVZ_window_dungeonAward/currentfinish"));
            Assert.Equal(new[] { "2", "5", "9", "14" }, new[] { "box0/box1num", "box1/box2num", "box2/box3num", "box3/box4num" }.Select(b => Label("PVZ_window_dungeonAward/" + b)));
            player.Click("PVZ_window_dungeonAward/closed");
            Assert.DoesNotContain("PVZ_window_dungeonAward", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheRankWindowShowsProgressMedalsAndTheFirstPassesOfEachStage()
        {
            OpenMap("erin");
            player.Click(Map + "buttonRank");
            const string Rank = "PVZ_window_dungeonRank/";
            string finish = player.Show(Rank + "Rankfinish/finishroot");
            Assert.Equal(4, player.Find(Rank + "Rankfinish/finishroot").transform.childCount);
            Assert.Contains("playername \"erin\"", finish);
            Assert.Contains("1 [rankIcon0]", finish);
            player.Click(Rank + "Tabs/Checkbox_xun");
            Assert.Contains("value \"12\"", player.Show(Rank + "Rankmedal/medalroot"));
            Assert.DoesNotContain("Rankfinish", player.Show(Rank.TrimEnd('/')));
            player.Click(Rank + "Tabs/Checkbox_first");
            Assert.Equal("僵尸营地", Label(Rank + "Rankfirst/GuanQiaroot/GuanQia1/Label"));
            Assert.Contains("2014-03-02 10:15", player.Show(Rank + "Rankfirst/FirstRank0"));
            player.Click(Rank + "Rankfirst/GuanQiaroot/GuanQia1");
            Assert.Contains("2014-03-05 20:05", player.Show(Rank + "Rankfirst/FirstRank1"));
            Assert.DoesNotContain("FirstRank0", player.Show(Rank + "Rankfirst"));

            player.Click(Rank + "closeButton");
            player.Click(Map + "buttonRank");
            Assert.Equal(4, player.Find(Rank + "Rankfinish/finishroot").transform.childCount);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ACaveClickFollowsItsStateFogOpenOrFight()
        {
            OpenMap("erin");
            player.Click(Caves + "guanqia4");
            Assert.Equal("该关卡被迷雾笼罩,40级后可探索", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PVZ_window_dungeonOpen", player.Show(null));

            player.Click(Caves + "guanqia3");
            Assert.Equal(new[] { "5/2", "20/5" }, new[] { Label("PVZ_window_dungeonOpen/tool0/Num"), Label("PVZ_window_dungeonOpen/tool1/Num") });
            player.Click("PVZ_window_dungeonOpen/sure");
            Assert.DoesNotContain("PVZ_window_dungeonOpen", player.Show(null));
            Assert.Equal((int)WorldDungeonsState.NewDungeon, player.Find(Caves + "guanqia3").GetComponent<PVZ_button_FubenGuanqia>().cave.cave_state);
            player.Click(Caves + "guanqia3");
            Assert.Equal("迷雾沼泽", Label(Battle + "cavaname"));
            Assert.DoesNotContain("Boss", player.Show(Battle.TrimEnd('/')));
            Assert.DoesNotContain("PVZ_window_dungeons", Windows());

            player.Click(Battle + "backButton");
            player.Click(Caves + "guanqia1");
            Assert.Equal("废弃农场", Label(Battle + "cavaname"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void WithoutItsToolsACaveStaysShut()
        {
            OpenMap("alice");
            player.Click(Caves + "guanqia3");
            Assert.Equal("0/2", Label("PVZ_window_dungeonOpen/tool0/Num"));
            Assert.Equal("GrayButton", player.Find("PVZ_window_dungeonOpen/sure/Background").GetComponent<UISlicedSprite>().spriteName);
            player.Click("PVZ_window_dungeonOpen/sure");
            Assert.Contains("PVZ_window_dungeonOpen", player.Show(null));
            Assert.Equal((int)WorldDungeonsState.NotGain, player.Find(Caves + "guanqia3").GetComponent<PVZ_button_FubenGuanqia>().cave.cave_state);
        }

        [Fact]
        public void ChallengeTimesSpendTheBooksFirstThenTenGoldRollsEach()
        {
            OpenMap("erin");
            player.Click(Map + "add_mun");
            Assert.Equal("确定要使用世界军团挑战书吗?", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("今日剩余挑战次数:7", Label(Map + "count"));
            Assert.Equal(0, ToolCount(612));

            player.Click(Map + "add_mun");
            Assert.Equal("10", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            Assert.Equal("20", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("今日剩余挑战次数:9", Label(Map + "count"));
            Assert.Equal(5980, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);

            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = 9;
            player.Click(Map + "add_mun");
            Assert.Equal("金券不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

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

        string[] Sprites(string path)
        {
            return player.Find(path).GetComponentsInChildren<UISlicedSprite>().Where(s => s.enabled).Select(s => s.spriteName).ToArray();
        }

        /// <summary>Holds a finger on a button until its tips open, reads them, and lifts it (NGUI then sends the click).</summary>
        T Held<T>(string path) where T : Component
        {
            player.Hold(path, 0.5f);
            T tips = player.Find(path).GetComponentInChildren<T>();
            player.Release();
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
            Assert.Equal(25, ToolAmount(601));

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
            Assert.Equal(new[] { 4, 25 }, new[] { ToolAmount(301), ToolAmount(601) });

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
