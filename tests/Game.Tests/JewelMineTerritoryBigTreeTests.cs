using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>From the main window's ground: the jewel mine's gate of zombies, beats and bought beats, and the big tree's height.</summary>
    public class JewelMineBigTreeTests : GameTest
    {
        const string Mine = "JewelMineWindow/";
        const string Zombie11 = Mine + "ZombiePositionRoot/ZombiePosition1/2001_11";
        const string Boss12 = Mine + "ZombiePositionRoot/ZombiePosition4/2002_12";
        const string Tree = "BigTreeWindow/";

        float Slider(string path)
        {
            return player.Find(path).GetComponentInChildren<UISlider>().sliderValue;
        }

        /// <summary>erin opens the mine; its zombies dig up within a few seconds.</summary>
        void OpenMine()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/GroundRoot/Button_KuangDong");
            player.Wait(3);
        }

        /// <summary>A beat: the multiple's effect plays, the gems fall and the reward window opens.</summary>
        void Beat(string zombie)
        {
            player.Click(zombie);
            player.Wait(3);
        }

        [Fact]
        public void ErinBeatsTheGateClearBuyingABeatAndTheNextGateComes()
        {
            OpenMine();
            Assert.Equal("gate3", Sprite(Mine + "GateNumber/oneNumberRoot/Number1"));
            Assert.Equal("n1", Sprite(Mine + "LeftAttackTime/leftAttackTimeOneNumRoot/Number1"));
            Assert.Equal("y4", Sprite(Mine + "maxBaojiTimeSprite"));
            Assert.Equal(1f, Slider(Zombie11));
            Assert.Equal(0.2f, Slider(Boss12));
            Assert.Equal("boss", Sprite(Boss12 + "/bossSprite(Clone)"));

            player.Click(Zombie11);
            Assert.Contains("Baoji2(Clone)", player.Show(Zombie11));
            Assert.Equal(0f, Slider(Zombie11));
            Assert.Equal("n0", Sprite(Mine + "LeftAttackTime/leftAttackTimeOneNumRoot/Number1"));
            player.Wait(3);
            Assert.DoesNotContain("2001_11", player.Show(Mine + "ZombiePositionRoot"));
            Assert.Equal("一级红宝石", Label("RewardWindow/contentBase/pageTemplate/Cell1/name"));
            Assert.Equal("2", Label("RewardWindow/contentBase/pageTemplate/Cell2/Num"));

            // 次数用完: 关掉奖励窗口后弹出购买次数的对话框, 暴击几率和关卡进度换成这一击的
            player.Click("RewardWindow/OkButton");
            player.Wait(1);
            Assert.Equal("gate4", Sprite(Mine + "baoJIPercentageRoot/Number2"));
            Assert.Equal("gate5", Sprite(Mine + "gatePercentageRoot/Number2"));
            Assert.Equal("10", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("n1", Sprite(Mine + "LeftAttackTime/leftAttackTimeOneNumRoot/Number1"));
            Assert.Equal(5990, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
            player.Click(Mine + "addAttackTime");
            Assert.Equal("今天的挖矿次数已经买完了", Label("MessageErrorLine/messageboxlabel"));

            Beat(Boss12);
            Assert.Equal("4", Label("RewardWindow/contentBase/pageTemplate/Cell1/Num"));
            player.Click("RewardWindow/OkButton");
            player.Wait(3);
            Assert.Equal("gate3", Sprite("JewelMinePassLevelWindow/OneNumberRoot/Number1"));
            Assert.Equal("一级绿宝石", Label("JewelMinePassLevelWindow/DragPanel/AwardContent/pageTemplate/Cell1/Label"));
            Assert.Equal("x3", Label("JewelMinePassLevelWindow/DragPanel/AwardContent/pageTemplate/Cell2/Num"));

            player.Click("JewelMinePassLevelWindow/CloseButton");
            player.Wait(4);
            Assert.DoesNotContain("JewelMinePassLevelWindow", player.Show(null));
            Assert.Equal(0.2f, Slider(Boss12));
            Assert.Equal(1f, Slider(Zombie11));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheMineTipsShowWhilePressedAndTheVipRewardLeadsToRecharge()
        {
            OpenMine();
            player.Hold(Mine + "helpButton");
            Assert.Contains("挖取宝石", Label(Mine + "HelpTipsWindow/Label"));
            player.Release();
            Assert.DoesNotContain("HelpTipsWindow", player.Show("JewelMineWindow"));

            player.Hold(Mine + "passGateButton");
            Assert.Equal("一级绿宝石", Label(Mine + "PassLevelRewardTipsWindow/Item1/ItemName"));
            Assert.Equal("x3", Label(Mine + "PassLevelRewardTipsWindow/Item2/count"));
            Assert.DoesNotContain("Item3", player.Show(Mine + "PassLevelRewardTipsWindow"));
            player.Release();

            player.Click(Mine + "vipButton");
            Assert.Equal("续费VIP", Label("JewelMineVipRewardWindow/ContinueVipButton/Label"));
            player.Click("JewelMineVipRewardWindow/ContinueVipButton");
            Assert.DoesNotContain("JewelMineVipRewardWindow", player.Show(null));
            Assert.Equal("3", Sprite("RechargeWindow/CurrentVipLevel/VIPNum"));
            player.Click("RechargeWindow/CloseButton");

            player.Click(Mine + "returnButton");
            Assert.DoesNotContain("JewelMineWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AZombieClickedWithNoBeatsLeftIsNotBeatenButOffersTheBuy()
        {
            OpenMine();
            Beat(Zombie11);
            player.Click("RewardWindow/OkButton");
            player.Click("OptionDialogWindow/CancelButton");

            player.Click(Boss12);
            player.Wait(3);
            Assert.DoesNotContain("RewardWindow", player.Show(null));
            Assert.Equal(0.2f, Slider(Boss12));
            Assert.Equal("n0", Sprite(Mine + "LeftAttackTime/leftAttackTimeOneNumRoot/Number1"));
            Assert.Contains("OptionDialogWindow", player.Show(null));
            Assert.Equal(6000, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
        }

        [Fact]
        public void HugosFirstVisitIsLedByTheGuideThroughTwoBeats()
        {
            const string Guide = "NewPlayerGuideWindow/textRoot/";
            LogIn("hugo", "secret");
            player.Click("MainWindow/GroundRoot/Button_KuangDong");
            player.Wait(3);
            Assert.Equal("点击僵尸,挖出它身上的宝石吧!", Label(Guide + "textLabel"));
            Beat(Mine + "ZombiePositionRoot/ZombiePosition5/2001_1");
            Assert.Equal("挖到宝石了!点击确定收下奖励", Label(Guide + "textLabel"));
            player.Click("RewardWindow/OkButton");
            Assert.StartsWith("每挖一次", Label(Guide + "textLabel"));
            player.Click(Guide + "OkButton(Clone)");
            Beat(Mine + "ZombiePositionRoot/ZombiePosition0/2002_2");
            player.Click("RewardWindow/OkButton");
            Assert.StartsWith("暴击了!", Label(Guide + "textLabel"));
            player.Click(Guide + "OkButton(Clone)");
            Assert.DoesNotContain("NewPlayerGuideWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceIsBelowTheJewelMinesLevel()
        {
            LogIn("alice", "secret1");
            player.Click("MainWindow/GroundRoot/Button_KuangDong");
            Assert.Equal("宝石矿洞20级开放", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("JewelMineWindow", player.Show(null));
        }

        [Fact]
        public void ErinAddsHeightToTheBigTreeAndGoesBack()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/GroundRoot/Button_ShiJieShu");
            Assert.Equal("8", Label(Tree + "treeHeightNumLabel"));
            Assert.Contains("bagNews [news]", player.Show("BigTreeWindow"));
            Assert.DoesNotContain("@tree", Label(Tree + "labelSay"));
            Assert.DoesNotContain("MainWindow", player.Show(null));

            player.Click(Tree + "Button_bag");
            Assert.Equal("9", Label(Tree + "treeHeightNumLabel"));
            Assert.DoesNotContain("bagNews", player.Show("BigTreeWindow"));

            player.Click(Tree + "Buttonback");
            Assert.DoesNotContain("BigTreeWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheBigTreeGrowsOnceADay()
        {
            LogIn("alice", "secret1");
            player.Click("MainWindow/GroundRoot/Button_ShiJieShu");
            Assert.Equal("12", Label(Tree + "treeHeightNumLabel"));
            Assert.DoesNotContain("bagNews", player.Show("BigTreeWindow"));

            player.Click(Tree + "Button_bag");
            Assert.Equal("今天神树已经长高过了", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("12", Label(Tree + "treeHeightNumLabel"));
        }
    }

    /// <summary>The territory from the main window: the lands and their function buttons, the money bag, occupying, the fights, force quit, the friends' lands, the recommended players and the challenge times.</summary>
    public class TerritoryTests : GameTest
    {
        const string Window = "TerritoryWindow/";
        const string Home = Window + "HomeLand/MainHouse";
        const string Lands = Window + "ColonyLands/";
        const string Chooser = "PVZ_plantChoose/";
        const string Banner = "MessageErrorLine/messageboxlabel";

        void OpenTerritory(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_LingDi");
        }

        /// <summary>Taps a land and reads the labels of the function buttons it offers, then clears them.</summary>
        string[] Buttons(string land)
        {
            player.Click(land);
            string[] labels = player.Find(land).transform.Cast<Transform>().Where(t => t.GetComponent<UIEventListener>() != null)
                .Select(t => t.GetComponentInChildren<UILabel>().text).ToArray();
            player.Click(Window + "BackColliderButton");
            return labels;
        }

        void Occupy(string land, string button, string plant)
        {
            player.Click(land);
            player.Click(land + "/" + button);
            player.Click(Chooser + "MyPlantRoot/Root1/" + plant);
            player.Click(Chooser + "ButtonBegin");
        }

        [Fact]
        public void ErinTakesHerIncomeOccupiesARecommendedLandDrivesTheOccupierOffHerHomeAndReleasesALand()
        {
            OpenTerritory("erin");
            Assert.Equal("已占领领地:1/2", Label(Window + "LeftCanOccupyLandsCountLabel"));
            Assert.Equal("8/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("zed", Label(Home + "/OccupyPlayerNameRoot/Label"));

            player.Click(Lands + "Land1/moneyBag");
            PVZ_hitTextCtrl[] texts = player.Find(Lands + "Land1/moneyBag").GetComponentsInChildren<PVZ_hitTextCtrl>();
            Assert.Equal(new[] { "+300", "Gold", "+20", "Honor1" }, texts.Select(t => t.name == "hitNumLabel" ? t.label.text : t.ico.spriteName));
            Assert.Equal("500300", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal("2420", Label("titleWindow/RMBRoot/GoldpaperLable"));

            player.Click(Lands + "Land2");
            player.Click("RecommendTerritoryWindow/Refesh");
            Assert.Equal(new[] { "gus", "hana" }, player.Find("RecommendTerritoryWindow/Players").GetComponentsInChildren<RecemondOccupyPlayerButton>().Select(b => b.PlayerName.text));
            player.Click("RecommendTerritoryWindow/Players/Player1");
            Assert.Equal("gus", Label("FriendTitleWindow/FriendName"));
            player.Click(Home);
            player.Click(Home + "/AddOccupationButton");
            Assert.Equal("400", Label(Chooser + "battleplantNum"));
            player.Click(Chooser + "MyPlantRoot/Root1/2");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(1);
            Assert.Equal("gus的领地占领成功", Label(Banner));
            Assert.Equal("7/10", Label("FriendTitleWindow/ShowInfoNumLable"));

            player.Click(Window + "gohomeButton");
            Assert.Equal("499900", Label("titleWindow/GoldRoot/GoldcoinLable"));
            player.Click(Home);
            player.Click(Home + "/AddAgainstButton");
            player.Click(Chooser + "MyPlantRoot/Root1/2");
            Assert.Equal("该植物已在领地中,不能出战", Label(Banner));
            player.Click(Chooser + "MyPlantRoot/Root1/1");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(20);
            Assert.Equal("zed", Label("BattleTitle/EnemyRoot/EnemyName"));
            Assert.Equal("战斗胜利,荣誉+40", Label("BattleResultWindow/HintLabel"));
            player.Click("BattleResultWindow/Return");
            player.Wait(1);
            Assert.Equal("成功反抗了zed", Label(Banner));
            Assert.Equal("6/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("499400", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal("2460", Label("titleWindow/RMBRoot/GoldpaperLable"));

            player.Click(Lands + "Land1");
            player.Click(Lands + "Land1/AddReleaseButton");
            Assert.Equal("释放了bob的领地,获得300金币,20荣誉", Label(Banner));
            Assert.Equal("499700", Label("titleWindow/GoldRoot/GoldcoinLable"));
            player.Click(Window + "backButton");
            Assert.Contains("MainWindow", player.Show(null));
            Assert.DoesNotContain("TerritoryWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheFunctionButtonsFollowTheLandsState()
        {
            OpenTerritory("erin");
            Assert.Equal(new[] { "反抗", "强退" }, Buttons(Home));
            Assert.Equal(new[] { "释放" }, Buttons(Lands + "Land1"));
            Assert.Empty(Buttons(Lands + "Land3"));
            Assert.Equal("该领地35级开放", Label(Banner));

            player.Click("FriendBoxWindow/rootTrans/content/0");
            Assert.Equal(new[] { "释放" }, Buttons(Home));
            Assert.Equal(new[] { "占领", "进入" }, Buttons(Lands + "Land1"));
            player.Click(Lands + "Land1");
            player.Click(Lands + "Land1/AddIntoButton");
            Assert.Equal("carol", Label("FriendTitleWindow/FriendName"));
            Assert.Equal("3", player.Find("FriendTitleWindow/Vip/VipSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal(new[] { "占领", "协助" }, Buttons(Home));

            player.Click(Lands + "Land1");
            player.Click("RecommendTerritoryWindow/Players/Player1");
            Assert.Equal(new[] { "占领" }, Buttons(Home));
            Assert.DoesNotContain("Vip", player.Show("FriendTitleWindow"));
            player.Click(Lands + "Land1");
            player.Click("RecommendTerritoryWindow/Players/Player2");
            Assert.Contains("protectCD_Sprite", player.Show(Home));
            Assert.Empty(Buttons(Home));
            Assert.Equal("领地保护中,还剩30分钟", Label(Banner));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void HelpingAFriendFightsHerOccupier()
        {
            OpenTerritory("erin");
            player.Click("FriendBoxWindow/rootTrans/content/1");
            Occupy(Home, "AddOccupationButton#2", "1");
            player.Wait(20);
            Assert.Equal("zed", Label("BattleTitle/EnemyRoot/EnemyName"));
            player.Click("BattleResultWindow/Return");
            player.Wait(1);
            Assert.Equal("成功协助carol赶走了占领者", Label(Banner));
            Assert.Equal("carol", Label("FriendTitleWindow/FriendName"));
            Assert.Equal("7/10", Label("FriendTitleWindow/ShowInfoNumLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void PreviousAndNextStepThroughTheFriendsAndStopAtTheEnds()
        {
            OpenTerritory("erin");
            player.Click(Window + "Button_last");
            Assert.Equal("已经是第一个了", Label(Banner));
            player.Click(Window + "Button_next");
            Assert.Equal("bob", Label("FriendTitleWindow/FriendName"));
            Assert.DoesNotContain("backButton", player.Show("TerritoryWindow"));
            player.Click(Window + "Button_next");
            Assert.Equal("carol", Label("FriendTitleWindow/FriendName"));
            player.Click(Window + "Button_next");
            Assert.Equal("已经是最后一位好友", Label(Banner));
            player.Click(Window + "Button_last");
            Assert.Equal("bob", Label("FriendTitleWindow/FriendName"));
            player.Click(Window + "Button_last");
            Assert.Equal("erin", Label("titleWindow/NameLable"));
            Assert.DoesNotContain("FriendTitleWindow", player.Show(null));
            Assert.DoesNotContain("gohomeButton", player.Show("TerritoryWindow"));
        }

        [Fact]
        public void ForceQuitSpendsTheBookFirstThenGoldRolls()
        {
            OpenTerritory("erin");
            player.Click(Home);
            player.Click(Home + "/AddQuitButton");
            Assert.Equal("确定使用强退令赶走占领者吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal(0, ToolAmount(508));
            Assert.Equal("7/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));

            player.Click(Home);
            player.Click(Home + "/AddQuitButton");
            Assert.Equal("确定花费10金券赶走占领者吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal(5990, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
            Assert.Equal("6/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ChallengeBooksRaiseTheTimesToTenAndNoFurther()
        {
            OpenTerritory("erin");
            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            Assert.Equal("确定要使用领地挑战书吗?", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("10/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal(1, ToolAmount(507));
            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            Assert.Equal("挑战次数已满", Label(Banner));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
        }

        [Fact]
        public void AliceWithoutBooksBuysTimesWithGoldRollsAndCannotOccupyWithNoPlant()
        {
            OpenTerritory("alice");
            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            Assert.Equal("10", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("9/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal(1278, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);

            player.Click(Home);
            player.Click(Home + "/AddOccupationButton");
            player.Click(Chooser + "ButtonBegin");
            Assert.Equal("请先选择出战植物", Label(Banner));
            Assert.Contains("PVZ_plantChoose", player.Show(null));
            player.Click(Chooser + "Buttonclose");
            Assert.DoesNotContain("PVZ_plantChoose", player.Show(null));
            Assert.Equal("9/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("58200", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
