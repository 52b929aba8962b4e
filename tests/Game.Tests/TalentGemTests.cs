using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The talent tree from the main window's Genius button, the warehouse and the plant detail, and the gem compound it opens, as erin; alice is below the tree's level.</summary>
    public class TalentGemTests : GameTest
    {
        const string Tree = "PlantGeniusWindow/root/";
        const string Balls = Tree + "pTp/";
        const string Gems = "GemCompoundWindow/";

        void OpenTree(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/MoreButtonRoot/Button_Genius");
        }

        static int ToolAmount(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }

        string[] GemList()
        {
            return player.Find(Gems + "contentBase/pageTemplate").GetComponentsInChildren<GemButton>().Select(g => g.toolName.text + " " + g.toolNum.text).ToArray();
        }

        [Fact]
        public void ErinRaisesATalentTillTheSoulRisesResetsForTheStonesAndARaisedBallsTipTellsItsLevel()
        {
            OpenTree("erin");
            Assert.Equal("Lv.40 双发射手", Label(Tree + "nameLvLabel"));
            Assert.Equal("Lv.4强壮", Label(Balls + "qiangZhongRoot/qiangZhuang/nameAndLevelLabel"));
            Assert.Equal("Lv.0幻影", Label(Balls + "HuanYinRoot/HuanYin/nameAndLevelLabel"));
            Assert.DoesNotContain("JiFengRoot", player.Show(Balls.TrimEnd('/')));

            player.Click(Balls + "qiangZhongRoot/Btnqiangzhong+");
            Assert.Equal("Lv.5强壮", Label(Balls + "qiangZhongRoot/qiangZhuang/nameAndLevelLabel"));
            Assert.Equal("4500", Label(Tree + "attackNum/numLabel"));
            Assert.Equal("序位提升到1级", Label("SoulUpdateWindow/contentTitleNum"));
            Assert.StartsWith("生命加成 0% → 5%", Label("SoulUpdateWindow/mainText"));
            Assert.Equal(40, ToolAmount(885));
            player.Click("SoulUpdateWindow/ButtonSure");

            player.Click(Tree + "ResetBtn");
            player.Click("TalentResetWindow/ButtonReset");
            Assert.Equal("一级红宝石", Label("RewardWindow/contentBase/pageTemplate/Cell1/name"));
            Assert.Equal("25", Label("RewardWindow/contentBase/pageTemplate/Cell1/Num"));
            Assert.Equal("一级绿宝石", Label("RewardWindow/contentBase/pageTemplate/Cell2/name"));
            Assert.DoesNotContain("TalentResetWindow", player.Show(null));
            player.Click("RewardWindow/OkButton");
            Assert.Equal("Lv.0猛攻", Label(Balls + "mengGongRoot/mengGong/nameAndLevelLabel"));
            Assert.DoesNotContain("qiangZhongRoot", player.Show(Balls.TrimEnd('/')));
            Assert.Equal(65, ToolAmount(885));
            Assert.Equal(4, ToolAmount(896));

            player.Click(Balls + "mengGongRoot/Btnmenggong+");
            player.Click("SoulUpdateWindow/ButtonSure");
            GameObject ball = player.Find(Balls + "mengGongRoot/mengGong");
            ball.SendMessage("OnPress", true);
            player.Wait(0.1f);
            Assert.StartsWith("当前等级:Lv.1\n", Label(Balls + "mengGongRoot/mengGong/TalentBallTip/contentLabel"));
            ball.SendMessage("OnPress", false);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void FromThePlantDetailThePlantsAreSteppedOrChosenAndTheBallAndPlantTipsShowTheirTalentsAndSoul()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
            player.Click("PVZ_windowWareHouse/contentBase/pageTemplate/Cell1");
            player.Click("PVZ_plantDetail/orgDetailContent/talentButton");
            Assert.DoesNotContain("PVZ_plantDetail", player.Show(null));
            player.Click(Tree + "lastBtn");
            Assert.Equal("已经是第一个植物了", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Tree + "nextBtn");
            Assert.Equal("Lv.35 豌豆射手", Label(Tree + "nameLvLabel"));
            Assert.Equal("Lv.0猛攻", Label(Balls + "mengGongRoot/mengGong/nameAndLevelLabel"));

            player.Click(Tree + "ChangeBtn");
            Assert.Equal("Lv.50", Label("TalentPlantReplaceWindow/contentBase/pageTemplate/Cell5/Label"));
            player.Click("TalentPlantReplaceWindow/contentBase/pageTemplate/Cell1");
            Assert.DoesNotContain("TalentPlantReplaceWindow", player.Show(null));
            Assert.Equal("Lv.40 双发射手", Label(Tree + "nameLvLabel"));

            GameObject ball = player.Find(Balls + "mengGongRoot/mengGong");
            ball.SendMessage("OnPress", true);
            player.Wait(0.1f);
            Assert.Equal("猛攻", Label(Balls + "mengGongRoot/mengGong/TalentBallTip/LabelName"));
            Assert.Equal("当前等级:Lv.5\n发动概率:50%\n\n攻击增加100\n\n\n[2391DE]下一等级:Lv.6\n发动概率:40%\n\n攻击增加120\n\n[-][FFFFFF]需要玩家等级:20\n需要宝石:一级红宝石\n",
                Label(Balls + "mengGongRoot/mengGong/TalentBallTip/contentLabel"));
            ball.SendMessage("OnPress", false);
            player.Settle();
            Assert.DoesNotContain("TalentBallTip", player.Show(null));

            GameObject plant = player.Find(Balls.TrimEnd('/'));
            plant.SendMessage("OnPress", true);
            player.Wait(0.1f);
            Assert.Equal("序位未激活", Label(Tree + "TalentPlantInfoTip/toolTipLevelDisplay/disActiveRoot/disLabel"));
            Assert.Equal("猛攻:Lv.5           强壮:Lv.5           ", Label(Tree + "TalentPlantInfoTip/labelContent2"));
            plant.SendMessage("OnPress", false);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinCompoundsTwoRubiesOfTheNextTierForGoldFromTheTalentTree()
        {
            OpenTree("erin");
            player.Click(Tree + "CompundBtn");
            Assert.DoesNotContain("nameLvLabel", player.Show("PlantGeniusWindow"));
            player.Click(Gems + "contentBase/pageTemplate/Cell1");
            Assert.Equal("40", Label(Gems + "Gem1/num1"));
            Assert.Equal("二级红宝石", Label(Gems + "Gem2/name2"));
            Assert.Equal("1000", Label(Gems + "costMoney_lb"));

            player.Click(Gems + "BtNextGem");
            Assert.Equal("三级红宝石", Label(Gems + "Gem2/name2"));
            Assert.Equal("100", Label(Gems + "Gem1/num1"));
            Assert.Equal("5000", Label(Gems + "costMoney_lb"));
            player.Click(Gems + "BtPreGem");
            player.Click(Gems + "ButtonMinus");
            Assert.Equal("20", Label(Gems + "Gem1/num1"));
            player.Click(Gems + "ButtonPlus");
            player.Click(Gems + "ButtonPlus");
            Assert.Equal("2", Label(Gems + "numAdd_lb"));

            player.Click(Gems + "ButtonCompound");
            Assert.Equal("成功合成2个二级红宝石", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(new[] { "一级红宝石 5", "一级绿宝石 3", "二级红宝石 2" }, GemList());
            Assert.Equal(2, ToolAmount(886));
            player.Click(Gems + "ButtonClose");
            player.Click(Tree + "ButtonReturn");
            Assert.Equal("499000", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheGemListLeavesOutTheTopTierAndKeepsTheChosenType()
        {
            OpenTree("erin");
            player.Click(Tree + "CompundBtn");
            Assert.Equal(new[] { "一级红宝石 45", "一级绿宝石 3" }, GemList());
            player.Click(Gems + "ButtonGemByType");
            player.Click("GemChangeByTypeWindow/Gem36");
            Assert.DoesNotContain("GemChangeByTypeWindow", player.Show(null));
            Assert.Equal("红宝石", Label(Gems + "ButtonGemByType/Label"));
            Assert.Equal(new[] { "一级红宝石 45" }, GemList());
        }

        [Fact]
        public void ATalentWithoutItsStonesIsNotUpgradedAndTheGemGuideLeadsToTheCompound()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
            player.Click("PVZ_windowWareHouse/Button_plantGenius");
            Assert.DoesNotContain("PVZ_windowWareHouse", player.Show(null));
            player.Click(Balls + "JiZhongRoot/Btnjizhong+");
            Assert.Equal("二级红宝石不足,可以通过以下途径获得", Label("GetGemGuideWindow/Des"));
            Assert.Equal("Lv.1集中", Label(Balls + "JiZhongRoot/JiZhong/nameAndLevelLabel"));

            player.Click("GetGemGuideWindow/GemCompound");
            Assert.DoesNotContain("GetGemGuideWindow", player.Show(null));
            Assert.Equal(new[] { "一级红宝石 45", "一级绿宝石 3" }, GemList());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceIsBelowTheTalentTreesLevel()
        {
            OpenTree("alice");
            Assert.Equal("该功能20级开放", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PlantGeniusWindow", player.Show(null));
        }
    }
}
