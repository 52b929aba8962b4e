using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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

        static int Tools(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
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
            Occupy(Home, "AddHelpButton", "1");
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
            Assert.Equal(0, Tools(508));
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
            Assert.Equal(1, Tools(507));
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
