using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The strengthen factory from the main window's Intensify button and from the plant detail: evolve, one-key evolve, strengthen, exchange, compound.</summary>
    public class StrengthenTests : GameTest
    {
        const string Factory = "CompoundWindow/";
        const string Cells = Factory + "contentBase/pageTemplate/";
        const string Change = "PlantChangeWindow/";

        void OpenFactory(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Intensify");
        }

        /// <summary>Picks a plant, then a tool of the tool tab.</summary>
        void Choose(int plantCell, int toolCell)
        {
            player.Click(Cells + "Cell" + plantCell);
            player.Click(Factory + "OrgTooltapContent/ToolTagButton");
            player.Click(Cells + "Cell" + toolCell);
        }

        static OrganismsInfo Plant(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(id);
        }

        [Fact]
        public void ThePlantDetailsEvolveButtonEvolvesAPeaSpendingItsSeedAndGold()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
            player.Click("PVZ_windowWareHouse/contentBase/pageTemplate/Cell2");
            player.Click("PVZ_plantDetail/orgDetailContent/evolveButton");
            Assert.Equal("page_up", player.Find(Factory + "FouthTapContent/TagButton_1/TapPage_image").GetComponent<UISprite>().spriteName);
            player.Click(Cells + "Cell2");
            Assert.DoesNotContain("lockofTool1", player.Show(Factory + "evolvePanel"));

            player.Click(Factory + "evolvePanel/evolveButton1");
            Assert.Equal("植物成功进化为双发射手", Label(Change + "titleName"));
            Assert.Equal("294", Label(Change + "infoChangePanel/dataRoot/AttackNum/secondNumLabel"));
            Assert.Equal(1002, Plant(60002).Pid);
            Assert.Equal(19, ToolAmount(601));

            player.Click(Change + "ButtonSure");
            player.Click(Factory + "ButtonClose");
            Assert.DoesNotContain("CompoundWindow", player.Show(null));
            Assert.DoesNotContain("PVZ_windowWareHouse", player.Show(null));
            Assert.Equal("495000", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void OneKeyEvolvesASunflowerWithoutItsMaterialForTheAnsweredPrice()
        {
            OpenFactory("erin");
            player.Click(Cells + "Cell3");
            Assert.Equal("缺少高级挑战书", Label(Factory + "evolvePanel/lockofTool1"));
            player.Hold(Factory + "evolvePanel/ePlant");
            Assert.Equal("向日葵", Label(Factory + "evolvePanel/PVZ_buttonEvolve_1Tips/name"));
            player.Release();
            player.Hold(Factory + "evolvePanel/eMat1");
            Assert.Equal("高级挑战书", Label(Factory + "evolvePanel/ComToolTips/LabelName"));
            player.Release();
            player.Click(Factory + "evolvePanel/OneKeyButton1");
            Assert.Equal("确定花费60点券一键进化向日葵吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("植物成功进化为双发射手", Label(Change + "titleName"));
            Assert.Equal("980", Label(Change + "infoChangePanel/dataRoot/HpNum/secondNumLabel"));
            Assert.Equal(5940, GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
            Assert.Equal(1002, Plant(60003).Pid);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AnAttackToolStrengthensThePlantAndTheFactoryClosesToTheMainWindow()
        {
            OpenFactory("erin");
            player.Click(Factory + "FouthTapContent/TagButton_2");
            Choose(6, 6);
            Assert.Equal("100%", Label(Factory + "strenthPanel/successRate"));
            player.Click(Factory + "strenthPanel/compoundButton");
            Assert.Equal("确定使用攻击强化剂吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("双发射手的攻击力提升了", Label(Change + "titleName"));
            Assert.Equal("320", Label(Change + "infoChangePanel/dataRoot/HpNum/addNumLabel"));
            Assert.Equal("X1", Label(Cells + "Cell6/toolNum"));
            Assert.Equal("3520", Plant(60016).Attack);

            player.Click(Change + "ButtonSure");
            player.Click(Factory + "ButtonClose");
            Assert.DoesNotContain("CompoundWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void SeedsAreExchangedAlongTheirFirstRouteButNotTheSecond()
        {
            OpenFactory("erin");
            player.Click(Factory + "FouthTapContent/TagButton_3");
            player.Click(Cells + "Cell1");
            Assert.Equal("10", Label(Factory + "exchangePanel/exTool1/toolNum"));
            Assert.Equal("20", Label(Factory + "exchangePanel/exTool2/toolNum"));
            player.Click(Factory + "exchangePanel/exchangeButton2");
            Assert.Equal("兑换材料不足", Label("MessageErrorLine/messageboxlabel"));

            player.Click(Factory + "exchangePanel/exchangeButton1");
            Assert.Equal("确定要兑换高级挑战书吗?", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("成功兑换1个高级挑战书", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("X10", Label(Cells + "Cell1/toolNum"));
            Assert.Equal(1, ToolAmount(7));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TwoPlantsAreCompoundedWithTheBookAndTwoCatalysts()
        {
            OpenFactory("erin");
            player.Click(Factory + "FouthTapContent/TagButton_4");
            player.Click(Cells + "Cell5");
            Assert.Equal("主植物需要达到160级才能合成", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("请选择主植物", Label(Factory + "plantCompoundPanel/comtitleDes"));

            player.Click(Cells + "Cell6");
            player.Click(Cells + "Cell5");
            Assert.Equal("双发射手将作为副植物,合成后消失", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Factory + "plantCompoundPanel/plus");
            Assert.Equal("拥有催化剂2个", Label(Factory + "plantCompoundPanel/comScrollDes"));
            player.Click(Factory + "OrgTooltapContent/ToolTagButton");
            player.Click(Cells + "Cell1");
            Assert.Equal("42", Label(Factory + "plantCompoundPanel/comArtnoticeNum/numLabel"));
            player.Click(Factory + "OrgTooltapContent/PlantTagButton");
            player.Click(Cells + "Cell6");
            player.Click(Cells + "Cell6");
            Assert.Equal("42", Label(Factory + "plantCompoundPanel/comArtnoticeNum/numLabel"));

            player.Click(Factory + "plantCompoundPanel/PlantcompoundButton");
            Assert.Equal("合成后双发射手将会消失,确定合成吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("双发射手合成成功", Label(Change + "titleName"));
            Assert.Equal("42", Label(Change + "infoChangePanel/dataRoot/AttackNum/addNumLabel"));
            Assert.Equal("3242", Plant(60016).Attack);
            Assert.Null(Plant(60005));
            Assert.Equal(1, ToolAmount(450));
            Assert.Equal(1, ToolAmount(446));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheStrengthenRequestIsChosenByTheToolsType()
        {
            OpenFactory("erin");
            var cases = new[]
            {
                new { plant = 2, tool = 5, title = "恢复生命", shown = "labelDesPanel/contentDesLabel", text = "豌豆射手的生命已回满" },
                new { plant = 1, tool = 1, title = "双发射手的品质提升了", shown = "infoChangePanel/dataRoot/qualityNew", text = (string)null },
                new { plant = 2, tool = 2, title = "豌豆射手的成长已重置", shown = "infoChangePanel/dataRoot/grouthNew", text = "18" },
                new { plant = 2, tool = 3, title = "学习技能成功", shown = "infoChangePanel/datalaelPanel/skillName", text = "豌豆射手学会了技能穿刺" },
            };
            foreach (var c in cases)
            {
                player.Click(Factory + "FouthTapContent/TagButton_2");
                Choose(c.plant, c.tool);
                player.Click(Factory + "strenthPanel/compoundButton");
                if (player.Show(null).Contains("OptionWindow\n"))
                {
                    player.Click("OptionWindow/Btn_Sure");
                }
                Assert.Equal(c.title, Label(Change + "titleName"));
                GameObject shown = player.Find(Change + c.shown);
                Assert.Equal(c.text ?? "quality_4", c.text == null ? shown.GetComponent<UISprite>().spriteName : shown.GetComponent<UILabel>().text);
                player.Click(Change + "ButtonSure");
            }
            Assert.Equal(new[] { 2, 9, 4, 1 }, new[] { ToolAmount(13), ToolAmount(16), ToolAmount(17), ToolAmount(501) });
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void WithoutTheMaterialTheEvolveButtonIsShutAndOneKeyIsOffered()
        {
            OpenFactory("alice");
            player.Click(Cells + "Cell1");
            Assert.Equal("缺少进化之种", Label(Factory + "evolvePanel/lockofTool1"));
            Assert.False(player.Find(Factory + "evolvePanel/evolveButton1").GetComponent<BoxCollider>().enabled);
            player.Click(Factory + "evolvePanel/evolveButton1");
            Assert.DoesNotContain("PlantChangeWindow", player.Show(null));
            Assert.Contains("OneKeyButton1", player.Show(Factory + "evolvePanel"));

            player.Click(Cells + "Cell2");
            Assert.Equal("植物达到15级才能进化", Label(Factory + "evolvePanel/lockofTool1"));
            Assert.DoesNotContain("OneKeyButton1", player.Show(Factory + "evolvePanel"));
            Assert.Equal(1001, Plant(50001).Pid);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

    /// <summary>The talent tree from the main window's Genius button, the warehouse and the plant detail, and the gem compound it opens, as erin; alice is below the tree's level.</summary>
    public class TalentGemTests : GameTest
    {
        const string Tree = "PlantGeniusWindow/root/";
        const string Balls = Tree + "pTp/";
        const string Gems = "GemCompoundWindow/";

        void OpenTree(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/Button_More");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/MoreButtonRoot/Button_Genius");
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
            player.Hold(Balls + "mengGongRoot/mengGong");
            Assert.StartsWith("当前等级:Lv.1\n", Label(Balls + "mengGongRoot/mengGong/TalentBallTip/contentLabel"));
            player.Release();
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ATalentRaisedFromLevelZeroOpensTheNextAndOneRaisedToItsLastLevelLosesItsPlus()
        {
            OpenTree("erin");
            player.Click(Balls + "HuanYinRoot/Btnhuanying+");
            Assert.Equal("Lv.1幻影", Label(Balls + "HuanYinRoot/HuanYin/nameAndLevelLabel"));
            Assert.Equal("Lv.0疾风", Label(Balls + "JiFengRoot/JiFeng/nameAndLevelLabel"));
            player.Click("SoulUpdateWindow/ButtonSure");

            player.Click(Tree + "ChangeBtn");
            player.Click("TalentPlantReplaceWindow/contentBase/pageTemplate/Cell6");
            Assert.Equal("Lv.9猛攻", Label(Balls + "mengGongRoot/mengGong/nameAndLevelLabel"));
            player.Click(Balls + "mengGongRoot/Btnmenggong+");
            Assert.Equal("Lv.10猛攻", Label(Balls + "mengGongRoot/mengGong/nameAndLevelLabel"));
            string ball = player.Show(Balls + "mengGongRoot");
            Assert.Contains("Effect_TianFuQiu_10", ball);
            Assert.DoesNotContain("Btnmenggong+", ball);
            Assert.Equal(34, ToolAmount(885));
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

            player.Hold(Balls + "mengGongRoot/mengGong");
            Assert.Equal("猛攻", Label(Balls + "mengGongRoot/mengGong/TalentBallTip/LabelName"));
            Assert.Equal("当前等级:Lv.5\n发动概率:50%\n\n攻击增加100\n\n\n[2391DE]下一等级:Lv.6\n发动概率:40%\n\n攻击增加120\n\n[-][FFFFFF]需要玩家等级:20\n需要宝石:一级红宝石\n",
                Label(Balls + "mengGongRoot/mengGong/TalentBallTip/contentLabel"));
            player.Release();
            Assert.DoesNotContain("TalentBallTip", player.Show(null));

            player.Hold(Balls.TrimEnd('/'));
            Assert.Equal("序位未激活", Label(Tree + "TalentPlantInfoTip/toolTipLevelDisplay/disActiveRoot/disLabel"));
            Assert.Equal("猛攻:Lv.5           强壮:Lv.5           ", Label(Tree + "TalentPlantInfoTip/labelContent2"));
            player.Release();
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
            player.Click(Gems + "BtNextGem");
            Assert.Equal("四级红宝石", Label(Gems + "Gem2/name2"));
            player.Click(Gems + "BtPreGem");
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

    /// <summary>The plant fight ranking from the main window's ranking building, and the picture book from its Atlas button.</summary>
    public class RankAndPictureTests : GameTest
    {
        const string Rank = "PlantRankWindow/";
        const string Rows = Rank + "RankPanel/PlayerRankInfoRoot/";
        const string Book = "PictureWindow/";

        void OpenRanking(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_PaiHangBang");
        }

        void OpenBook()
        {
            LogIn("erin", "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/Button_More");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/MoreButtonRoot/Button_Atlas");
        }

        string[] Pictures()
        {
            return player.Find(Book + "Pictures").GetComponentsInChildren<PictureButton>().Select(p => p.NumLabel.text).ToArray();
        }

        [Fact]
        public void ErinSeesTheRankedPlantsAndARowsPlantInDetail()
        {
            OpenRanking("erin");
            Assert.Equal(30, player.Find(Rows.TrimEnd('/')).transform.childCount);
            Assert.Equal("carol", Label(Rows + "PlaInfo1/PlayerNameLabel"));
            Assert.Equal("向日葵", Label(Rows + "PlaInfo1/PlantsNameLabel"));
            Assert.Equal("erin", Label(Rank + "PlayNameLabel"));
            Assert.Equal("98000", Label(Rank + "fightnumLabel/numLabel"));
            Assert.Equal("lv.2 穿刺", Label(Rank + "Skills/Skill1"));

            player.Click(Rows + "PlaInfo1");
            Assert.Equal("carol", Label(Rank + "PlayNameLabel"));
            Assert.Equal("lv.75", Label(Rank + "PlantLevelLabel"));
            Assert.Equal("quality_2", player.Find(Rank + "SpriteQuality").GetComponent<UISprite>().spriteName);
            Assert.Equal("lv.1 光合", Label(Rank + "Skills/Skill1"));
            Assert.Equal("1101(Clone)", player.Find(Rank + "lastObj").transform.GetChild(0).name);

            player.Click(Rank + "ReturnButton");
            Assert.DoesNotContain("PlantRankWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ScrollingToTheEndFetchesTheNextPageAndBackToTheTopShowsTheFirst()
        {
            OpenRanking("erin");
            player.Scroll(Rank + "ScrollBar", 1f);
            Assert.Equal("31", Label(Rows + "PlaInfo0/RankNumLabel"));
            Assert.Equal("player32", Label(Rows + "PlaInfo1/PlayerNameLabel"));
            Assert.Throws<System.ArgumentException>(() => player.Find(Rows + "PlaInfo2"));

            player.Wait(2f);
            player.Scroll(Rank + "ScrollBar", 0f);
            Assert.Equal("erin", Label(Rows + "PlaInfo0/PlayerNameLabel"));
            Assert.Equal("30", Label(Rows + "PlaInfo29/RankNumLabel"));

            player.Wait(2f);
            player.Scroll(Rank + "ScrollBar", 1f);
            Assert.Equal("player32", Label(Rows + "PlaInfo1/PlayerNameLabel"));
            Assert.Throws<System.ArgumentException>(() => player.Find(Rows + "PlaInfo2"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void HoldingTheSoulAndTalentBallsShowsTheirTipsUntilReleasedAndAPlantWithoutSoulHasNone()
        {
            OpenRanking("erin");
            player.Hold(Rank + "Talent/plantSoulButton");
            Assert.Equal("X 2", Label("PlantRankSoulTips/SoulLabel"));
            Assert.Equal("10%", Label("PlantRankSoulTips/bloodLabel"));
            player.Release();
            Assert.DoesNotContain("PlantRankSoulTips", player.Show(null));

            player.Hold(Rank + "Talent/plantTalentButton");
            string[] talents = player.Find("PlantRankTalentTips").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
            Assert.Equal(new[] { "猛攻  Lv2   攻击增加   40", "光盾  Lv1   免伤概率   5%" }, talents);
            player.Release();

            player.Click(Rows + "PlaInfo2");
            Assert.Throws<System.ArgumentException>(() => player.Find(Rank + "Talent"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceIsBelowTheRankingsLevel()
        {
            OpenRanking("alice");
            Assert.Equal("该功能13级开放", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PlantRankWindow", player.Show(null));
        }

        [Fact]
        public void ErinOpensThePictureBookAndAPlantsPicture()
        {
            OpenBook();
            Assert.Equal(new[] { "NO.1", "NO.163", "NO.164", "NO.1001", "NO.1002", "NO.1003", "NO.1004", "NO.1101", "NO.1201", "NO.1202" }, Pictures());
            Assert.Equal("1", Label(Book + "AllPageLabel"));

            player.Click(Book + "Pictures/Picture8");
            Assert.Equal("向日葵", Label("PictruePlantWindow/PlantName"));
            Assert.Equal("1101(Clone)", player.Find("PictruePlantWindow/PlantAnimation").transform.GetChild(0).name);
            player.Click("PictruePlantWindow/CloseButton");
            player.Click(Book + "ButtonClose");
            Assert.DoesNotContain("PictureWindow", player.Show(null));
            Assert.Contains("MainWindow\n", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheToolPagesStopAtTheirEndsAndThePlantsPageShowsNoToolLeftOver()
        {
            OpenBook();
            player.Click(Book + "ToolsButton");
            int pages = int.Parse(Label(Book + "AllPageLabel"));
            Assert.Equal(14, Pictures().Length);
            for (int page = 0; page < pages; page++)
            {
                player.Click(Book + "ButtonRight");
            }
            Assert.Equal(pages + " / ", Label(Book + "CurrentPageLabel"));
            string[] lastPage = Pictures();
            Assert.InRange(lastPage.Length, 1, 14);

            player.Click(Book + "Pictures/Picture" + lastPage.Length);
            ToolInfo last = GameManager.GetInstance().ToolManager.GetToolInfoByID(int.Parse(lastPage[lastPage.Length - 1].Substring(3)));
            Assert.Equal(last.ToolName, Label("PictrueToolWindow/ToolName"));
            Assert.Equal(last.ToolSellPrice.ToString(), Label("PictrueToolWindow/ToolPrice"));
            player.Click("PictrueToolWindow/CloseButton");

            for (int page = 0; page < pages; page++)
            {
                player.Click(Book + "ButtonLeft");
            }
            Assert.Equal("1 / ", Label(Book + "CurrentPageLabel"));
            player.Click(Book + "PlantsButton");
            Assert.Equal(new[] { "NO.1", "NO.163", "NO.164", "NO.1001", "NO.1002", "NO.1003", "NO.1004", "NO.1101", "NO.1201", "NO.1202" }, Pictures());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
