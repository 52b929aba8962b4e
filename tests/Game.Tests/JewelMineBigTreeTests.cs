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

        string Sprite(string path)
        {
            return player.Find(path).GetComponent<UISprite>().spriteName;
        }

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
            GameObject help = player.Find(Mine + "helpButton");
            help.SendMessage("OnPress", true);
            player.Wait(0.5f);
            Assert.Contains("挖取宝石", Label(Mine + "HelpTipsWindow/Label"));
            help.SendMessage("OnPress", false);
            player.Wait(1);
            Assert.DoesNotContain("HelpTipsWindow", player.Show("JewelMineWindow"));

            GameObject reward = player.Find(Mine + "passGateButton");
            reward.SendMessage("OnPress", true);
            player.Wait(0.5f);
            Assert.Equal("一级绿宝石", Label(Mine + "PassLevelRewardTipsWindow/Item1/ItemName"));
            Assert.Equal("x3", Label(Mine + "PassLevelRewardTipsWindow/Item2/count"));
            Assert.DoesNotContain("Item3", player.Show(Mine + "PassLevelRewardTipsWindow"));
            reward.SendMessage("OnPress", false);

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
}
