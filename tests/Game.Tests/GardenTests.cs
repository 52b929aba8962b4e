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

        /// <summary>A tap as NGUI's camera sends it: press, release and click in one frame.</summary>
        void Tap(string path)
        {
            player.Find(path).SendMessage("OnPress", true);
            player.Find(path).SendMessage("OnPress", false);
            player.Click(path);
        }

        /// <summary>A tap on the plant in a cell, then a button of its popup.</summary>
        void PopUp(int cell, string button)
        {
            Tap(Cells + cell + "/OrgPosition/gardenPlantTemplate(Clone)/Bg");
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
            Tap(Drawer + "60001");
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
            Tap(Drawer + "60016");
            Assert.Equal("1002(Clone)", Model(1));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
