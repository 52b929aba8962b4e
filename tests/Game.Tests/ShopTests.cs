using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The selling windows: the shop, the mystical store, recharge and the VIP bar, the first-charge gift and the group buy.</summary>
    public class ShopTests : GameTest
    {
        const string Shop = "PVZ_WindowStore/";
        const string Cells = Shop + "content/shopContent/pageTemplate";
        const string Cat = "MysticalStoreWindow/";
        const string TopButtons = "MainWindow/Panel_TopLeft/topBtnGrid/";

        void OpenShop(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Shop");
        }

        string[] Names(string page)
        {
            return player.Find(page).GetComponentsInChildren<AddShopCard>().Select(c => c.m_CardName.text).ToArray();
        }

        [Fact]
        public void ErinBuysTwoToolsInTheShopAndTheGoldRollsDropInTheTitleBar()
        {
            OpenShop("erin");
            Assert.Equal("商城", Label(Shop + "ShopTitleLabel"));
            player.Click(Cells + "/Cell2");
            Assert.Equal("品质提升剂", Label("PVZ_WindowPopup/m_goodsName"));
            Assert.Equal("材料", Label("PVZ_WindowPopup/m_goodsType"));
            Assert.Equal("50", Label("PVZ_WindowPopup/SurPlusRoot/m_goodsSurPlus"));
            player.Click("PVZ_WindowPopup/Btn_Buy");
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            Assert.Equal("400", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");

            Assert.Equal("购买成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(12, ToolAmount(16));
            Assert.Equal("5600", Label(Shop + "WealthRoot/RemainMoeny"));
            player.Click(Shop + "Button_CloseBtn");
            Assert.Equal("5600", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheGoodsAreSplitByCurrencyAndCategoryAndPagedByTheScrollBar()
        {
            OpenShop("erin");
            Assert.Equal(new[] { "青铜宝箱", "品质提升剂", "穿刺技能书", "一级红宝石" }, Names(Cells));
            player.Scroll(Shop + "srcllBar", 1);
            Assert.Equal(new[] { "双发射手" }, Names(Cells + "1"));

            player.Click(Shop + "BigTags/Button_Gold");
            Assert.Equal(new[] { "进化之种", "营养液", "向日葵" }, Names(Cells));
            Assert.Equal("Gold", Sprite(Cells + "/Cell1/m_currencyType"));
            Assert.Equal("500000", Label(Shop + "WealthRoot/RemainMoeny"));
            player.Click(Shop + "SmallTags/6_PlantBtn");
            Assert.Equal(new[] { "向日葵" }, Names(Cells));

            player.Click(Shop + "BigTags/Button_VIP");
            Assert.Equal(new[] { "VIP月卡", "高级挑战书" }, Names(Cells));
            player.Click(Shop + "SmallTags/6_PlantBtn");
            Assert.Empty(Names(Cells));
            Assert.Equal("暂无此类商品", Label(Shop + "NoGoodsPrompt/ShopPrompt"));
        }

        [Fact]
        public void BoughtPlantsJoinTheWarehouseAndTakeTheirCountFromTheStockOnce()
        {
            OpenShop("erin");
            player.Scroll(Shop + "srcllBar", 1);
            player.Click(Cells + "1/Cell1");
            player.Click("PVZ_WindowPopup/Btn_Buy");
            player.Click("OptionDialogWindow/Buynum/AddCountButton");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal(1002, GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(60102).Pid);
            player.Click(Cells + "1/Cell1");
            Assert.Equal("1", Label("PVZ_WindowPopup/SurPlusRoot/m_goodsSurPlus"));
            Assert.Equal("3000", Label(Shop + "WealthRoot/RemainMoeny"));

            player.Click("PVZ_WindowPopup/Btn_Cancel");
            player.Click(Shop + "BigTags/Button_Gold");
            player.Click(Cells + "/Cell3");
            player.Click("PVZ_WindowPopup/Btn_Buy");
            player.Click("OptionDialogWindow/SureButton");
            player.Click(Shop + "Button_CloseBtn");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
            player.Click("PVZ_windowWareHouse/TagButton_1");
            player.Click("PVZ_windowWareHouse/next_btn");
            player.Click("PVZ_windowWareHouse/contentBase/pageTemplate1/Cell1");
            player.Click("PVZ_plantDetail/orgDetailContent/talentButton");
            Assert.Equal("Lv.1 向日葵", Label("PlantGeniusWindow/root/nameLvLabel"));
            Assert.Equal("Lv.0猛攻", Label("PlantGeniusWindow/root/pTp/mengGongRoot/mengGong/nameAndLevelLabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinBuysFromTheMysticalStoreAndPaysForARefresh()
        {
            LogIn("erin", "secret");
            Assert.Equal("01:30", Label(TopButtons + "6Button_Cat/TimeLabel"));
            player.Click(TopButtons + "6Button_Cat");
            string goods = Cat + "goodsParent";
            Assert.Equal(new[] { "挑战书", "高级挑战书", "VIP月卡" }, player.Find(goods).GetComponentsInChildren<MysticalStoreGoods>().Select(g => g.goodsName.text).ToArray());

            player.Hold(goods + "/MysticalStoreGoods#3");
            Assert.Equal("获得30天VIP", Label(goods + "/MysticalStoreGoods#3/MysticalStoreTips/awardDesc"));
            player.Release();
            Assert.DoesNotContain("MysticalStoreTips", player.Show(null));

            player.Click(goods + "/MysticalStoreGoods#2");
            Assert.Equal("确定要购买高级挑战书吗?", Label("MysticalStoreOptionWindow/DescribeLabel"));
            player.Click("MysticalStoreOptionWindow/SureButton");
            Assert.Equal(1, ToolAmount(7));
            Assert.Equal("499970", Label(Cat + "WealthRoot/gold"));
            Assert.DoesNotContain("goodsShade", player.Show(goods));

            player.Click(Cat + "RefreshBtn");
            Assert.Equal("刷新商品需要20金券,确定刷新吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal(new[] { "品质提升剂", "进化之种" }, player.Find(goods).GetComponentsInChildren<MysticalStoreGoods>().Select(g => g.goodsName.text).ToArray());
            Assert.Equal("5980", Label(Cat + "WealthRoot/rmb"));
            player.Click(Cat + "CloseBtn");
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheRechargeWindowShowsTheVipBarAndItsGoodsBuyNothingAndTheGoldRollsAreAskedForAgain()
        {
            LogIn("erin", "secret");
            player.Click("titleWindow/RMBRoot/Button_AddMoney");
            Assert.Equal("3", Sprite("RechargeWindow/CurrentVipLevel/VIPNum"));
            Assert.Equal("4", Sprite("RechargeWindow/TopRight/NextVipLevel/VIPNum"));
            Assert.Equal("1500 / 3000", Label("RechargeWindow/TopRight/VIPCurrentExperLabel"));
            Assert.Equal("1500", Label("RechargeWindow/TopRight/Monerynum"));
            Assert.Equal(0.5f, player.Find("RechargeWindow/TopRight/ExpProgressBar").GetComponent<UISlider>().sliderValue);
            Assert.Equal("100金券", Label("RechargeWindow/GoodButtonRoot/GoodButton1/GoodsNameLabel"));

            player.Click("RechargeWindow/GoodButtonRoot/GoodButton1");
            Assert.DoesNotContain("OptionWindow", player.Show(null));
            PlayerDataClass.PlayerInfo erin = GameManager.GetInstance().PlayerManager.playerInfo;
            erin.RMB_count = 1;
            player.Click("RechargeWindow/CloseButton");
            player.Wait(6);
            Assert.DoesNotContain("RechargeWindow", player.Show(null));
            Assert.Equal("6000", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinClaimsTheFirstChargeGiftAndItsToolsJoinTheWarehouse()
        {
            LogIn("erin", "secret");
            player.Click(TopButtons + "5Button_FirstCharge");
            string awards = "FirstChargeWindow/plantParent";
            Assert.Equal(new[] { "2", "1", "5" }, player.Find(awards).GetComponentsInChildren<FirstChargeAwardUI>().Select(a => a.plantNum.text).ToArray());
            player.Hold(awards + "/FirstChargePlant");
            Assert.Equal("品质提升剂", Label(awards + "/FirstChargePlant/FirstChargeRewardDescription/desc_root/awardName"));
            player.Release();

            Assert.Equal("PopupBtn2", Sprite("FirstChargeWindow/GetAwareBtn/Background"));
            player.Click("FirstChargeWindow/GetAwareBtn");
            Assert.Equal("领取成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(new[] { 12, 4, 10 }, new[] { ToolAmount(16), ToolAmount(301), ToolAmount(6) });
            Assert.DoesNotContain("GetAwareBtn", player.Show("FirstChargeWindow"));

            player.Click("FirstChargeWindow/ChargeBtn");
            Assert.Equal("月卡", Label("RechargeWindow/GoodButtonRoot/GoodButton0/GoodsNameLabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AFirstChargeGiftIsNotClaimedBeforeAnyCharge()
        {
            LogIn("alice", "secret");
            player.Click(TopButtons + "5Button_FirstCharge");
            Assert.Equal("GrayButton", Sprite("FirstChargeWindow/GetAwareBtn/Background"));
            player.Click("FirstChargeWindow/GetAwareBtn");
            Assert.DoesNotContain("MessageErrorLine", player.Show(null));
            Assert.Equal(3, ToolAmount(6));
            Assert.Equal(0, ToolAmount(16));
        }

        [Fact]
        public void ErinBuysAGroupBuyGoodAndExchangesPointsForAReward()
        {
            LogIn("erin", "secret");
            player.Click(TopButtons + "4Button_GroupBuy");
            Assert.Equal("我的积分:3", Label("GroupBuyWindow/ExchangeRoot/MyIntegration"));
            string good = "GroupBuyWindow/SpecialRoot/SpecialGoodsParent/GroupBuySpecialGoods";
            Assert.Equal("剩余3/5", Label(good + "/canBuyCountLabel"));

            player.Click(good + "/buyBtn");
            Assert.Equal("剩余2/5", Label(good + "/canBuyCountLabel"));
            Assert.Equal("我的积分:4", Label("GroupBuyWindow/ExchangeRoot/MyIntegration"));
            Assert.Equal("5850", Label("GroupBuyWindow/myRMBCount"));
            Assert.Equal(11, ToolAmount(16));

            player.Click("GroupBuyWindow/ExchangeRoot/exchangeGoodsParent/GroupBuyExchangeGoods/exchangeBtn");
            Assert.Equal("我的积分:2", Label("GroupBuyWindow/ExchangeRoot/MyIntegration"));
            Assert.Equal(6, ToolAmount(6));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceHasTooLittleMoneyForAShopPlantAndAMysticalGood()
        {
            OpenShop("alice");
            player.Scroll(Shop + "srcllBar", 1);
            player.Click(Cells + "1/Cell1");
            player.Click("PVZ_WindowPopup/Btn_Buy");
            Assert.Equal("金券不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            player.Click("PVZ_WindowPopup/Btn_Cancel");
            player.Click(Shop + "Button_CloseBtn");

            player.Click(TopButtons + "6Button_Cat");
            player.Click(Cat + "goodsParent/MysticalStoreGoods");
            player.Click("MysticalStoreOptionWindow/SureButton");
            Assert.Equal("金券不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("1288", Label(Cat + "WealthRoot/rmb"));
            Assert.Equal(3, ToolAmount(6));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
