using System.Linq;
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

            player.Hold(Welfare + "content1/content/0/RewardContent/RGaward");
            Assert.Equal("品质提升剂", Label(Welfare + "content1/content/0/RewardContent/RGaward/FellowshipGoodsTips/desc_root/awardName"));
            player.Release();

            player.Click(Welfare + "buttomBtn/GetRewardBtn");
            Assert.Equal("领取成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(new[] { 12, 8 }, new[] { ToolAmount(16), ToolAmount(6) });
            player.Click(Welfare + "4");
            player.Click(Welfare + "buttomBtn/GetRewardBtn");
            Assert.Equal(new[] { 6, 10 }, new[] { ToolAmount(450), ToolAmount(18) });
            player.Click(Welfare + "1");
            player.Click(Welfare + "content1/RGLastActivityBtn");
            Assert.Equal(new[] { "End", "IsGet" }, new[] { Sprite(Welfare + "content1/ActivityStateIcon"), Sprite(Welfare + "content1/content/0/getAwardState") });
            player.Click(Welfare + "buttomBtn/GetRewardBtn");
            Assert.Equal(new[] { 12, 8 }, new[] { ToolAmount(16), ToolAmount(6) });

            player.Click(Welfare + "3");
            Assert.Equal("本期已消费680金券,上一档500金券,下一档1000金券", Label(Welfare + "3ExpenseReward/title"));
            player.Click(Welfare + "3ExpenseReward/GetExpenseAwardBtn");
            Assert.Equal(6, ToolAmount(13));
            player.Click(Welfare + "5");
            Assert.Equal(new[] { "我的排名:", "12", "Lv.30 - Lv.39" }, new[] { Label(Welfare + "5ArenaReward/MyRankWord"), Label(Welfare + "5ArenaReward/MyRank"), Label(Welfare + "5ArenaReward/RankRange") });
            player.Click(Welfare + "5ArenaReward/GetArenaReward");
            Assert.Equal(new[] { 46, 3 }, new[] { ToolAmount(885), ToolAmount(8) });
            player.Click(Welfare + "6");
            player.Click(Welfare + "6InviteCode/getInviteCodeAwardBtn");
            Assert.Equal("邀请码无效", Label("MessageErrorLine/messageboxlabel"));
            player.Type(Welfare + "6InviteCode/InviteCodeInput", "AL1CE8");
            player.Click(Welfare + "6InviteCode/getInviteCodeAwardBtn");
            Assert.Equal(new[] { 10, 7 }, new[] { ToolAmount(6), ToolAmount(13) });
            player.Click(Welfare + "7");
            Assert.Equal("ER1N55", Label(Welfare + "7InviteAward/MyInviteCode"));
            Assert.Equal("Finish", Sprite(Welfare + "7InviteAward/offset_Table/0001/state"));
            player.Click(Welfare + "7InviteAward/getInviteAwardButton");
            Assert.Equal("IsGet", Sprite(Welfare + "7InviteAward/offset_Table/0001/state"));
            Assert.Equal(15, ToolAmount(16));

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
            Assert.Equal(0, ToolAmount(499));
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
            Assert.Equal(4, ToolAmount(6));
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
            player.Click("NewPlayerGuideWindow/SkipLabel");
            // the skip leaves the tutorial's own player (16 gold rolls) in place, as the code has it; the role's answer has none
            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = 0;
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
            player.Click(Welfare + "7");
            player.Click(Welfare + "7InviteAward/getInviteAwardButton");
            Assert.Equal("GrayButton", Sprite(Welfare + "7InviteAward/getInviteAwardButton/Background"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

    /// <summary>The friends window from the main window (list, requests, recommended players, search, delete, private chat, garden visit) and the chat bar (tabs, world and private messages through the chat relay, the avatar menu).</summary>
    public class FriendsAndChatTests : GameTest
    {
        const string Friends = "MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Friends";
        const string Grid = "FriendsWindow/PanelRoot/PlayerButtonRoot";
        const string Rows = Grid + "/";
        const string Chat = "ChatWindow/offsetChat/ChatWindowObj/";

        string[] Names()
        {
            return player.Find(Grid).GetComponentsInChildren<FriendsButton>().Select(b => b.GetFriendName()).ToArray();
        }

        /// <summary>Clicks a row, then a button of the tips that its click opens.</summary>
        void OnRow(int row, string tips, string button)
        {
            player.Click(Rows + "PlayersButton" + row);
            player.Click(Rows + "PlayersButton" + row + "/TipsObject/" + tips + "/" + button);
        }

        string[] Messages()
        {
            return player.Find(Chat + "textFieldPanel/messageTable").GetComponentsInChildren<UILabel>()
                .Where(l => l.name == "textLabel" || l.name == "sysContent" || l.name == "Label").Select(l => l.text).ToArray();
        }

        void Send(string text)
        {
            player.Type(Chat + "ChatInput", text);
            player.Click(Chat + "Button_Send");
        }

        string Banner()
        {
            return Label("MessageErrorLine/messageboxlabel");
        }

        [Fact]
        public void ErinAnswersRequestsAddsARecommendedPlayerFindsOneAndDeletesAFriend()
        {
            LogIn("erin", "secret2");
            player.Click(Friends);
            Assert.Equal(new[] { "bob", "carol" }, Names());
            Assert.Equal("lv. 15", Label(Rows + "PlayersButton1/FriendsGradeLabel"));
            Assert.Equal("VIP3", Label(Rows + "PlayersButton1/VIPObject/VIPLevel"));
            Assert.Equal("71%", Label(Rows + "PlayersButton1/WinRateNumLabel"));
            Assert.Equal("2小时前", Label(Rows + "PlayersButton0/RecentLogin/LoginTimeLabel"));

            player.Hold("FriendsWindow/RankButton");
            Assert.StartsWith("竞技场排名", Label("FriendsWindow/RankButton/RankTips1/desc"));
            player.Release();
            Assert.DoesNotContain("RankTips1", player.Show("FriendsWindow"));

            player.Click("FriendsWindow/FriendsRequestButton");
            Assert.Equal(new[] { "dave", "ivy" }, Names());
            Assert.Equal("50分钟前", Label(Rows + "PlayersButton0/applyTime/applyTimeLabel"));
            OnRow(0, "FriendRequestWindowTips", "AgreeButton");
            Assert.Equal(new[] { "ivy" }, Names());

            player.Click("FriendsWindow/AddFriendsButton");
            Assert.Equal(new[] { "gus", "hana" }, Names());
            OnRow(0, "FriendRecommendWindowTips", "AddFriendsRecomButton");
            Assert.Equal("好友申请已发送", Banner());
            Assert.Equal(new[] { "hana" }, Names());

            player.Type("FriendsWindow/buttom/SearchBag/Input", "hana");
            player.Click("FriendsWindow/buttom/SearchBag/QuireButton");
            Assert.Equal("VIP1", Label("SearchUserWindowTips/VIP/VIPLabel"));
            Assert.Equal("该玩家还不是你的好友", Label("SearchUserWindowTips/DescriptionLabel"));
            Assert.Equal("加为好友", Label("SearchUserWindowTips/FriendsButton/ButtonLabel"));
            player.Click("SearchUserWindowTips/CloseButton");

            player.Click("FriendsWindow/FriendsListButton");
            Assert.Equal(new[] { "bob", "carol", "dave" }, Names());
            OnRow(1, "FriendsWindowTips", "DeleteButton");
            Assert.Equal(new[] { "bob", "dave" }, Names());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AFriendFoundOrPickedOpensThePrivateChatAndHisGardenIsAsked()
        {
            LogIn("erin", "secret2");
            player.Click(Friends);
            player.Click("FriendsWindow/AddFriendsButton");
            player.Type("FriendsWindow/buttom/SearchBag/Input", "carol");
            player.Click("FriendsWindow/buttom/SearchBag/QuireButton");
            Assert.Equal("该玩家已经是你的好友", Label("SearchUserWindowTips/DescriptionLabel"));
            player.Click("SearchUserWindowTips/FriendsButton");
            Assert.DoesNotContain("FriendsWindow", player.Show(null));
            Assert.Equal("@carol ", player.Find(Chat + "ChatInput").GetComponent<UIInput>().text);
            Assert.Equal("SelectedTagBtn1", player.Find(Chat + "Button_Private/m_Private").GetComponent<UISprite>().spriteName);
            Assert.Equal("NewChat", player.Find("ChatWindow/offsetChat/Button_Chat/ShwoChatWindowBtn").GetComponent<UISprite>().spriteName);
            Assert.Single(Messages());

            player.Click(Friends);
            OnRow(0, "FriendsWindowTips", "PrivateChatButton");
            Assert.Equal("@bob ", player.Find(Chat + "ChatInput").GetComponent<UIInput>().text);

            player.Click(Friends);
            OnRow(0, "FriendsWindowTips", "SeeFriendsButton");
            Assert.DoesNotContain("FriendsWindow", player.Show(null));
            Assert.Contains("GardenWindow\n", player.Show(null));
            Assert.Equal("bob", Label("FriendTitleWindow/FriendName"));
        }

        [Fact]
        public void AWorldAndAPrivateMessageReachTheNextPlayerAndAnAvatarOffersFriendship()
        {
            LogIn("erin", "secret2");
            player.Click("ChatWindow/offsetChat/Button_Chat");
            Send("大家好");
            Assert.Equal("[0F0F0F]大家好", Messages().Last());
            player.Click(Chat + "Button_Private");
            Send("@alice 晚上见");
            Assert.Equal(new[] { "[990033]欢迎来到植物大战僵尸OL,文明聊天", "[000033]晚上见" }, Messages());
            player.Click(Chat + "SelButton_All");
            Assert.Equal("SelectedTagBtn1", player.Find(Chat + "SelButton_All/m_All").GetComponent<UISprite>().spriteName);
            Assert.Equal(6, Messages().Length);

            player.Click(Chat + "textFieldPanel/messageTable/3OtherTalkContent(Clone)/PlayerIcon_10006_gus");
            Assert.Equal("gus", Label("ChatWindow/menu/m_PlayerName"));
            Assert.Equal("30", Label("ChatWindow/menu/m_PlayerLevel"));
            player.Click("ChatWindow/menu/MenuButton_AddFriend");
            Assert.Equal("好友申请已发送", Banner());
            player.Click("ChatWindow/menu/Btn_Menu");
            player.Click(Chat + "textFieldPanel/messageTable/1OtherTalkContent(Clone)/PlayerIcon_10003_carol");
            Assert.DoesNotContain("MenuButton_AddFriend", player.Show("ChatWindow/menu"));
            player.Click("ChatWindow/menu/MenuButton_PrivateChat");
            Assert.Equal("@carol ", player.Find(Chat + "ChatInput").GetComponent<UIInput>().text);

            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/Button_More");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/MoreButtonRoot/Button_SystemSetting");
            player.Click("SystemSetWindow/zhuxiaobutton/loginOutButton");
            player.Click("OptionWindow/Btn_Sure");
            LogIn("alice", "secret1");
            Assert.Equal("[0F0F0F]大家好", Messages()[4]);
            Assert.Equal("erin", player.Find(Chat + "textFieldPanel/messageTable").GetComponentsInChildren<PVZ_ButtonNormalChatMessage>()[3].PlayerName.text);
            Assert.Equal("[000033]晚上见", Messages().Last());
            player.Click(Chat + "Button_Private");
            Assert.Equal("erin 悄悄对你说：", Label(Chat + "textFieldPanel/messageTable/1OtherTalkContent(Clone)/PlayerName"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void APrivateMessageNeedsANameAndTextIsNotToOneselfAndLosesItsKeyWords()
        {
            LogIn("erin", "secret2");
            player.Click(Chat + "Button_Private");
            Send("晚上见");
            Send("@alice");
            Send("@erin 你好");
            Send("@alice 你这个笨蛋");
            Assert.Equal(new[] { "[990033]欢迎来到植物大战僵尸OL,文明聊天", "[dc143c]私聊请输入\"@玩家名字 内容\"",
                "[dc143c]不能发送空白消息", "[dc143c]不能和自己私聊", "[000033]你这个**" }, Messages());
            Assert.Equal("@alice ", player.Find(Chat + "ChatInput").GetComponent<UIInput>().text);
        }

        [Fact]
        public void ANewRoleBelowLevelSixIsRefusedTheWorldChat()
        {
            LogIn("zoe", "pw");
            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");
            Send("我也想聊天");
            Assert.Equal("[dc143c]6级才能在世界频道发言", Messages().Last());
            Assert.DoesNotContain("我也想聊天", string.Join("\n", Messages()));
        }

        [Fact]
        public void FriendRequestAnswersByStatusAndAnEmptySearchAsksForAName()
        {
            LogIn("erin", "secret2");
            player.Click(Friends);
            player.Click("FriendsWindow/FriendsRequestButton");
            OnRow(1, "FriendRequestWindowTips", "AgreeButton");
            Assert.Equal("对方的好友已满", Banner());
            Assert.Equal(new[] { "dave", "ivy" }, Names());
            player.Click(Rows + "PlayersButton1/TipsObject/FriendRequestWindowTips/FefuseButton");
            Assert.Equal("已拒绝该好友申请", Banner());
            Assert.Equal(new[] { "dave" }, Names());
            player.Click("FriendsWindow/FriendsListButton");
            Assert.Equal(new[] { "bob", "carol" }, Names());

            player.Click("FriendsWindow/AddFriendsButton");
            player.Click("FriendsWindow/buttom/SearchBag/QuireButton");
            Assert.Equal("请输入要查找的玩家名字", Banner());
            Assert.DoesNotContain("SearchUserWindowTips", player.Show(null));
            player.Type("FriendsWindow/buttom/SearchBag/Input", "zed");
            player.Click("FriendsWindow/buttom/SearchBag/QuireButton");
            Assert.Equal("没有找到这个玩家", Banner());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
