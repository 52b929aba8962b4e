using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The welfare window's seven tabs and their claims; the title bar's VIP window and its VIP cards and challenge books.</summary>
    public class WelfareAndTitleBarTests : GameTest
    {
        const string Welfare = "FellowshipWindow/";
        const string Vip = "PlayerVipInforWindow/";
        const string Cards = "UseVipOrChallengeBookWindow/";

        int Tool(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }

        string Sprite(string path)
        {
            return player.Find(path).GetComponent<UISprite>().spriteName;
        }

        [Fact]
        public void ErinClaimsEachWelfareTabsRewardsFromTheMainWindowAndTheArena()
        {
            LogIn("erin", "secret");
            Assert.Contains("activitesPaoPao", player.Show("MainWindow/Panel_TopLeft"));
            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/1Button_Fellowship");
            Assert.DoesNotContain("MainWindow", player.Show(null));
            Assert.Equal("单笔充值60金券(已领0/1次)", Label(Welfare + "content1/content/0/Describet"));
            Assert.Contains("New", player.Show(Welfare + "4"));
            Assert.DoesNotContain("New", player.Show(Welfare + "1"));

            GameObject award = player.Find(Welfare + "content1/content/0/RewardContent/RGaward");
            award.SendMessage("OnPress", true);
            player.Wait(1);
            Assert.Equal("品质提升剂", Label(Welfare + "content1/content/0/RewardContent/RGaward/FellowshipGoodsTips/desc_root/awardName"));
            award.SendMessage("OnPress", false);

            player.Click(Welfare + "buttomBtn/GetRewardBtn");
            Assert.Equal("领取成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(new[] { 12, 8 }, new[] { Tool(16), Tool(6) });
            player.Click(Welfare + "4");
            player.Click(Welfare + "buttomBtn/GetRewardBtn");
            Assert.Equal(new[] { 6, 10 }, new[] { Tool(450), Tool(18) });
            player.Click(Welfare + "1");
            player.Click(Welfare + "content1/RGLastActivityBtn");
            Assert.Equal(new[] { "End", "IsGet" }, new[] { Sprite(Welfare + "content1/ActivityStateIcon"), Sprite(Welfare + "content1/content/0/getAwardState") });

            player.Click(Welfare + "3");
            Assert.Equal("本期已消费680金券,上一档500金券,下一档1000金券", Label(Welfare + "3ExpenseReward/title"));
            player.Click(Welfare + "3ExpenseReward/GetExpenseAwardBtn");
            Assert.Equal(6, Tool(13));
            player.Click(Welfare + "5");
            Assert.Equal(new[] { "12", "Lv.30 - Lv.39" }, new[] { Label(Welfare + "5ArenaReward/MyRank"), Label(Welfare + "5ArenaReward/RankRange") });
            player.Click(Welfare + "5ArenaReward/GetArenaReward");
            Assert.Equal(new[] { 46, 3 }, new[] { Tool(885), Tool(8) });
            player.Click(Welfare + "6");
            player.Click(Welfare + "6InviteCode/getInviteCodeAwardBtn");
            Assert.Equal("邀请码无效", Label("MessageErrorLine/messageboxlabel"));
            player.Type(Welfare + "6InviteCode/InviteCodeInput", "AL1CE8");
            player.Click(Welfare + "6InviteCode/getInviteCodeAwardBtn");
            Assert.Equal(new[] { 10, 7 }, new[] { Tool(6), Tool(13) });
            player.Click(Welfare + "7");
            Assert.Equal("ER1N55", Label(Welfare + "7InviteAward/MyInviteCode"));
            Assert.Equal("Finish", Sprite(Welfare + "7InviteAward/offset_Table/0001/state"));
            player.Click(Welfare + "7InviteAward/getInviteAwardButton");
            Assert.Equal("IsGet", Sprite(Welfare + "7InviteAward/offset_Table/0001/state"));
            Assert.Equal(15, Tool(16));

            player.Click(Welfare + "1");
            player.Click(Welfare + "buttomBtn/RechargeBtn");
            Assert.Equal("550金券", Label("RechargeWindow/GoodButtonRoot/GoodButton2/GoodsNameLabel"));
            player.Click("RechargeWindow/CloseButton");
            player.Click(Welfare + "CloseBtn");
            Assert.DoesNotContain("FellowshipWindow", player.Show(null));
            Assert.Contains("activitesPaoPao", player.Show("MainWindow/Panel_TopLeft"));

            player.Click("MainWindow/GroundRoot/Button_JingJiChang");
            player.Click("ArenaWindow/GetReward");
            Assert.Equal("TagSel", Sprite(Welfare + "5/Background"));
            player.Click(Welfare + "CloseBtn");
            string screen = player.Show(null);
            Assert.Contains("ArenaWindow", screen);
            Assert.DoesNotContain("MainWindow", screen);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinsVipWindowUsesAndBuysVipCardsAndTheChallengeBooksRaiseTheTitleBarsCount()
        {
            LogIn("erin", "secret");
            player.Click("titleWindow/Button_OpenVip");
            Assert.Equal(new[] { "30", "1500 / 3000", "每日领取高级挑战书1本和品质提升剂2个" },
                new[] { Label(Vip + "VipRoot/VipTimeLabel"), Label(Vip + "VipRoot/VipExpLabel"), Label(Vip + "PrivilegeLabel") });
            Assert.Equal("2", Label(Vip + "RewardRoot/Reward16/Count"));
            player.Click(Vip + "OpenVipButton");
            Assert.Equal("1", Label(Cards + "ToolItem1/LeftItemAcount"));
            player.Click(Cards + "ToolItem1");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("VIP时间增加1个月", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("60", Label(Vip + "VipRoot/VipTimeLabel"));
            Assert.Equal(0, Tool(499));
            player.Click(Vip + "OpenVipButton");
            player.Click(Cards + "ToolItem2");
            Assert.Equal("388", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal(new[] { "120", "1888 / 3000" }, new[] { Label(Vip + "VipRoot/VipTimeLabel"), Label(Vip + "VipRoot/VipExpLabel") });
            Assert.Equal("5612", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal("3", Sprite("titleWindow/Button_OpenVip/vipNumberRoot/VipNumber"));
            player.Click(Vip + "CloseButton");

            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            player.Click(Cards + "ToolItem1");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("7/15", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal(4, Tool(6));
            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            player.Click(Cards + "ToolItem2");
            Assert.Equal("确定要购买挑战次数吗?", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("8/15", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("5602", Label("titleWindow/RMBRoot/GoldpaperLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ANewRoleWithNoVipTimeIsOfferedVipAndCanBuyNeitherCardNorBookWithNoGoldRolls()
        {
            LogIn("lily", "pw");
            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");
            Assert.DoesNotContain("activitesPaoPao", player.Show("MainWindow/Panel_TopLeft"));
            Assert.Equal("开通VIP", Label("titleWindow/Button_OpenVip/OpenVip"));
            Assert.DoesNotContain("vipNumberRoot", player.Show("titleWindow"));

            player.Click("titleWindow/Button_OpenVip");
            string window = player.Show("PlayerVipInforWindow");
            Assert.Contains("NotVipRoot", window);
            Assert.DoesNotContain("VipTimeLabel", window);
            Assert.Equal("每日领取挑战书2本", Label(Vip + "PrivilegeLabel"));
            player.Click(Vip + "OpenVipButton");
            player.Click(Cards + "ToolItem1");
            Assert.Equal("金券不足,无法购买VIP卡", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Cards + "CloseBtn");
            player.Click(Vip + "CloseButton");

            player.Click("titleWindow/ChallengeRoot/Button_AddCount");
            player.Click(Cards + "ToolItem2");
            Assert.Equal("金券不足,无法购买挑战次数", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            player.Click(Cards + "CloseBtn");

            player.Click("MainWindow/Panel_TopLeft/topBtnGrid/1Button_Fellowship");
            player.Click(Welfare + "5");
            Assert.Equal("竞技场奖励10级开放", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("TagSel", Sprite(Welfare + "1/Background"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
