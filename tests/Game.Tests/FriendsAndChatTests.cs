using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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

            GameObject rank = player.Find("FriendsWindow/RankButton");
            rank.SendMessage("OnPress", true);
            player.Wait(0.2f);
            Assert.StartsWith("竞技场排名", Label("FriendsWindow/RankButton/RankTips1/desc"));
            rank.SendMessage("OnPress", false);
            player.Wait(0.2f);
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
            OnRow(0, "FriendRequestWindowTips", "FefuseButton");
            Assert.Equal("已拒绝该好友申请", Banner());
            Assert.Equal(new[] { "ivy" }, Names());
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
