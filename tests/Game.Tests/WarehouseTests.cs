using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The warehouse from the main window's Store button: its tabs, pages, plant slots, garden recall and gates.</summary>
    public class WarehouseTests : GameTest
    {
        const string Window = "PVZ_windowWareHouse/";
        const string Cells = Window + "contentBase/pageTemplate";

        void OpenWarehouse(string name)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
        }

        [Fact]
        public void ErinBuysAPlantSlotAndTheGoldDropsInTheTitleBar()
        {
            OpenWarehouse("erin");
            Assert.Equal("Lv.40", Label(Cells + "/Cell1/Label"));
            player.Click(Window + "next_btn");
            player.Click(Window + "next_btn");
            Assert.Equal("ico_back_lock", player.Find(Cells + "2/Cell5/background").GetComponent<UISprite>().spriteName);
            Assert.Equal("SmallPageBg2", player.Find(Cells + "2/Cell4/background").GetComponent<UISprite>().spriteName);

            player.Click(Cells + "2/Cell5");
            Assert.Equal("开启一个仓库格子需要90000金币,确定开启吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            player.Click(Window + "next_btn");
            player.Click(Window + "next_btn");
            Assert.Equal("SmallPageBg2", player.Find(Cells + "2/Cell5/background").GetComponent<UISprite>().spriteName);
            Assert.Equal("ico_back_lock", player.Find(Cells + "2/Cell6/background").GetComponent<UISprite>().spriteName);

            player.Click(Window + "Button_close");
            Assert.DoesNotContain("PVZ_windowWareHouse", player.Show(null));
            Assert.Equal("410000", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void GoHomeRecallsThePlantsSetInTheGarden()
        {
            OpenWarehouse("erin");
            Assert.Contains("photosis_ico", player.Show(Cells + "/Cell2"));
            player.Click(Window + "Button_plantGoHome");
            player.Click("OptionWindow/Btn_Sure");
            Assert.DoesNotContain("photosis_ico", player.Show(Window + "contentBase"));
            Assert.Contains("arena_ico", player.Show(Cells + "/Cell1"));
            Assert.Empty(GameManager.GetInstance().WareHouseManager.GetOrgIdsInGarden());
        }

        [Fact]
        public void AliceHasTooLittleGoldForASlotAndTooLowALevelForTalentsAndNothingInTheGarden()
        {
            OpenWarehouse("alice");
            player.Click(Window + "Button_plantGenius");
            Assert.Equal("该功能20级开放", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Window + "next_btn");
            player.Click(Window + "next_btn");
            player.Click(Cells + "2/Cell5");
            Assert.Equal("金币不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionWindow", player.Show(null));
            player.Click(Window + "Button_plantGoHome");
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("花园中没有植物", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

    /// <summary>erin's warehouse: a plant cell opens the plant detail, which raises, teaches, upgrades and sells the plant.</summary>
    public class PlantDetailTests : GameTest
    {
        const string Detail = "PVZ_plantDetail/";
        const string Cells = "CompoundWindow/contentBase/pageTemplate/";

        public PlantDetailTests()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
        }

        void OpenPlant(int cell)
        {
            player.Click("PVZ_windowWareHouse/contentBase/pageTemplate/Cell" + cell);
        }

        [Fact]
        public void ThePlantCellShowsThePlantAndRaisingItsQualityShowsTheNewValues()
        {
            OpenPlant(1);
            Assert.Equal("双发射手", Label(Detail + "Right/orgname"));
            Assert.Equal("4200", Label(Detail + "Right/fightPowerBigNum/numLabel"));
            Assert.Equal("quality_3", Sprite(Detail + "Right/quality/parent/value"));
            Assert.Equal("穿刺", Label(Detail + "Right/skills/firstSkill/name"));
            player.Click(Detail + "plantDetailTagContent/TagButton_2");
            Assert.Equal("320", Label(Detail + "orgAttributeContent/attackNum/numLabel"));

            player.Hold(Detail + "Right/quality/parent");
            Assert.Equal("史诗", Label(Detail + "Right/quality/PlantQualityTips/NextAttr"));
            player.Release();

            player.Click(Detail + "Right/quality/Addquality");
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("双发射手的品质提升了", Label("PlantChangeWindow/titleName"));
            Assert.Equal("quality_4", Sprite("PlantChangeWindow/infoChangePanel/dataRoot/qualityNew"));
            Assert.Equal("352", Label("PlantChangeWindow/infoChangePanel/dataRoot/AttackNum/secondNumLabel"));
            player.Click("PlantChangeWindow/ButtonSure");
            Assert.Equal("quality_4", Sprite(Detail + "Right/quality/parent/value"));
            Assert.Equal(9, ToolAmount(16));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AFailedQualityRaiseUsesTheToolAndLeavesThePlant()
        {
            OpenPlant(3);
            player.Click(Detail + "Right/quality/Addquality");
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("品质提升失败", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("PlantChangeWindow", player.Show(null));
            Assert.Equal("quality_3", Sprite(Detail + "Right/quality/parent/value"));
            Assert.Equal(9, ToolAmount(16));
        }

        [Fact]
        public void TheTopQualityIsNotRaisedATopLevelSkillHasNoUpgradeAndWithoutBooksNoLearnPanelOpens()
        {
            OpenPlant(5);
            player.Click(Detail + "Right/quality/Addquality");
            Assert.Equal("已达到最高品质,无法继续提升", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionWindow", player.Show(null));

            player.Click(Detail + "plantDetailTagContent/TagButton_3");
            Assert.Equal("lv.2", Label(Detail + "skillDevelopContent/FirstSkill/SillP/grade"));
            Assert.DoesNotContain("AddButton", player.Show(Detail + "skillDevelopContent/FirstSkill"));

            player.Click(Detail + "skillDevelopContent/ThirdSkill/SillP/NoIco");
            Assert.Equal("没有可以学习的技能书", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("SkillLearPanelW", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void UpgradingASkillToItsTopLevelUsesTheBookAndHidesTheUpgrade()
        {
            OpenPlant(1);
            player.Click(Detail + "plantDetailTagContent/TagButton_3");
            Assert.Equal("2", Label(Detail + "skillDevelopContent/FirstSkill/remain/value"));
            player.Click(Detail + "skillDevelopContent/FirstSkill/AddButton");
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("lv.2", Label(Detail + "Right/skills/firstSkill/grade"));
            Assert.DoesNotContain("AddButton", player.Show(Detail + "skillDevelopContent/FirstSkill"));
            Assert.Equal(1, ToolAmount(502));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheBookOfASkillGroupThePlantHasIsLeftOutOfTheLearnPanel()
        {
            OpenPlant(2);
            player.Click(Detail + "Right/skills/firstSkill/NoIco");
            Assert.Equal("穿刺技能书", Label("SkillLearPanelW/contenBase/pageTemplate/Book1/toolName"));
            Assert.Equal("烈焰技能书", Label("SkillLearPanelW/contenBase/pageTemplate/Book2/toolName"));
            player.Click("SkillLearPanelW/ButtonClose");

            player.Click(Detail + "preButton");
            Assert.Equal("双发射手", Label(Detail + "Right/orgname"));
            player.Click(Detail + "Right/skills/secondSkill/NoIco");
            Assert.Equal("烈焰技能书", Label("SkillLearPanelW/contenBase/pageTemplate/Book1/toolName"));
            Assert.DoesNotContain("Book2", player.Show("SkillLearPanelW"));
        }

        [Fact]
        public void LearningAnActiveSkillForgetsThePlantsActiveSkillFirst()
        {
            OpenPlant(3);
            player.Click(Detail + "Right/skills/secondSkill/NoIco");
            player.Click("SkillLearPanelW/contenBase/pageTemplate/Book2");
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("lv.1 光合(主动)", Label("ForgetSkillWindow/checkbox0/skillName"));
            player.Click("ForgetSkillWindow/ButtonSure");
            Assert.Equal("向日葵学会了技能烈焰", Label("PlantChangeWindow/infoChangePanel/datalaelPanel/skillName"));
            Assert.Equal("烈焰", Label(Detail + "Right/skills/firstSkill/name"));
            Assert.DoesNotContain("SkillLearPanelW", player.Show(null));
            Assert.Equal(0, ToolAmount(504));

            player.Click("PlantChangeWindow/ButtonSure");
            player.Click(Detail + "orgDetailContent/strenthButton");
            player.Click(Cells + "Cell3");
            player.Click("CompoundWindow/OrgTooltapContent/ToolTagButton");
            player.Click(Cells + "Cell6");
            player.Click("CompoundWindow/strenthPanel/compoundButton");
            player.Click("OptionWindow/Btn_Sure");
            player.Click("PlantChangeWindow/ButtonSure");
            player.Click("CompoundWindow/OrgTooltapContent/PlantTagButton");
            player.Click(Cells + "Cell1");
            player.Click("CompoundWindow/OrgTooltapContent/ToolTagButton");
            Assert.Equal("攻击强化剂", Label(Cells + "Cell5/toolName"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void SellingThePlantAddsTheAnsweredGoldAndShowsTheNextPlant()
        {
            OpenPlant(1);
            player.Click(Detail + "SellButton");
            Assert.Equal("300", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("成功出售1个双发射手,获得300金币", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal(500300m, GameManager.GetInstance().PlayerManager.playerInfo.gold_count);
            Assert.Equal("豌豆射手", Label(Detail + "Right/orgname"));
            Assert.Null(GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(60001));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }

    /// <summary>erin's warehouse: the tool detail (use, sell, which buttons a tool shows) and the reward window of a box.</summary>
    public class ToolDetailTests : GameTest
    {
        const string WareHouse = "PVZ_windowWareHouse/";
        const string Cells = WareHouse + "contentBase/pageTemplate/";
        const string Detail = "PVZ_WindowToolDetail/";

        public ToolDetailTests()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
        }

        void Open(string tab, string cell)
        {
            player.Click(WareHouse + tab);
            player.Click(Cells + cell);
        }

        void Confirm(string button, int count)
        {
            player.Click(Detail + button);
            for (int i = 1; i < count; i++)
            {
                player.Click("OptionDialogWindow/Buynum/AddCountButton");
            }
            player.Click("OptionDialogWindow/SureButton");
        }

        /// <summary>The buttons the detail shows and its type label, then closes it.</summary>
        string Buttons()
        {
            string shown = player.Show(Detail.TrimEnd('/'));
            string buttons = string.Join(",", Regex.Matches(shown, @"^  Btn_(Use|Sell|Develop)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value));
            string type = Label(Detail + "toolType");
            player.Click(Detail + "Btn_Close");
            return buttons + " " + type;
        }

        string Names(string tab)
        {
            player.Click(WareHouse + tab);
            return Names();
        }

        string Names()
        {
            return string.Join(",", Regex.Matches(player.Show(WareHouse + "contentBase"), "toolName \"(.*)\"").Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void UsingAChallengeBookAndAVipCardAndSellingAToolShowInTheCellsAndTheTitleBar()
        {
            Open("TagButton_2", "Cell1");
            Assert.Equal("挑战书", Label(Detail + "toolName"));
            Assert.Equal("10", Label(Detail + "toolPrice"));
            Assert.Equal("增加1次狩猎场挑战次数", Label(Detail + "toolDes1"));
            Confirm("Btn_Use", 1);
            Assert.Equal("X4", Label(Cells + "Cell1/toolNum"));
            Assert.DoesNotContain("PVZ_WindowToolDetail", player.Show(null));

            player.Click(Cells + "Cell2");
            Confirm("Btn_Sell", 1);
            Assert.Equal("X9", Label(Cells + "Cell2/toolNum"));
            Assert.Equal("成功出售1个品质提升剂,获得500金币", Label("MessageErrorLine/messageboxlabel"));

            player.Click(Cells + "Cell8");
            Confirm("Btn_Use", 1);
            Assert.Equal("成功使用1次VIP特权体验", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("进化之种", Label(Cells + "Cell8/toolName"));

            player.Click(WareHouse + "Button_close");
            Assert.Equal("500500", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal("7/15", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("4", player.Find("titleWindow/Button_OpenVip/vipNumberRoot/VipNumber").GetComponent<UISprite>().spriteName);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void OpeningEveryBoxListsTheToolsAndPlantsWonWhichThenStandInTheTabs()
        {
            Open("TagButton_4", "Cell1");
            Confirm("Btn_Use", 3);
            Assert.Equal("高级挑战书", Label("RewardWindow/contentBase/pageTemplate/Cell1/name"));
            Assert.Equal("2", Label("RewardWindow/contentBase/pageTemplate/Cell1/Num"));
            Assert.Equal("5", Label("RewardWindow/contentBase/pageTemplate/Cell2/Num"));
            Assert.Equal("向日葵", Label("RewardWindow/contentBase/pageTemplate/Cell3/name"));
            Assert.Equal("双发射手", Label("RewardWindow/contentBase/pageTemplate/Cell4/name"));
            Assert.DoesNotContain("Cell5", player.Show("RewardWindow"));

            player.Click("RewardWindow/OkButton");
            string screen = player.Show(null);
            Assert.DoesNotContain("RewardWindow", screen);
            Assert.DoesNotContain("PVZ_WindowToolDetail", screen);
            Assert.Equal("", Names("TagButton_4"));
            Assert.Equal("进化之种", Names("TagButton_3"));
            Assert.Equal("X25", Label(Cells + "Cell1/toolNum"));
            Assert.EndsWith("高级挑战书", Names("TagButton_5"));
            player.Click(WareHouse + "TagButton_1");
            Assert.Equal("Lv.1", Label(Cells + "Cell7/Label"));
            Assert.Equal("Lv.1", Label(Cells + "Cell8/Label"));
            player.Click(Cells + "Cell7");
            player.Click("PVZ_plantDetail/orgDetailContent/talentButton");
            Assert.Equal("Lv.0猛攻", Label("PlantGeniusWindow/root/pTp/mengGongRoot/mengGong/nameAndLevelLabel"));
            player.Click("PlantGeniusWindow/root/pTp/mengGongRoot/Btnmenggong+");
            Assert.Equal("Lv.1猛攻", Label("PlantGeniusWindow/root/pTp/mengGongRoot/mengGong/nameAndLevelLabel"));
            player.Click("PlantGeniusWindow/root/ResetBtn");
            player.Click("TalentResetWindow/ButtonReset");
            Assert.Equal("Lv.0猛攻", Label("PlantGeniusWindow/root/pTp/mengGongRoot/mengGong/nameAndLevelLabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void EachTabListsTheToolsOfItsTypes()
        {
            Assert.Equal("挑战书,品质提升剂,成长重置剂,青铜宝箱,穿刺技能书,穿刺进阶书,烈焰技能书,VIP体验卡", Names("TagButton_2"));
            player.Click(WareHouse + "next_btn");
            Assert.Equal("进化之种,营养液,VIP月卡,生命药水,攻击强化剂,攻击合成书,催化剂,一级红宝石", Names());
            Assert.Equal("进化之种", Names("TagButton_3"));
            Assert.Equal("青铜宝箱", Names("TagButton_4"));
            Assert.Equal("挑战书,穿刺技能书,烈焰技能书,VIP体验卡,VIP月卡,攻击强化剂,攻击合成书", Names("TagButton_5"));
            Assert.Equal("一级红宝石,十一级红宝石,一级绿宝石", Names("TagButton_6"));
        }

        [Fact]
        public void TheDetailShowsTheButtonsOfTheToolsTypeAndTab()
        {
            var expected = new Dictionary<string, string>
            {
                { "TagButton_2/Cell1", "Use 书卷" },
                { "TagButton_2/Cell2", "Sell 道具" },
                { "TagButton_2/Cell4", "Use 宝箱" },
                { "TagButton_2/Cell8", "Use 书卷" },
                { "TagButton_3/Cell1", "Sell 材料" },
                { "TagButton_4/Cell1", "Use 宝箱" },
                { "TagButton_5/Cell2", "Sell 书卷" },
                { "TagButton_6/Cell1", "Develop 宝石" },
            };
            foreach (KeyValuePair<string, string> tool in expected)
            {
                string[] tabCell = tool.Key.Split('/');
                Open(tabCell[0], tabCell[1]);
                Assert.Equal(tool.Value, Buttons());
            }
        }

        [Fact]
        public void TheBloodLiquidFillsTheBloodPool()
        {
            player.Click(WareHouse + "TagButton_2");
            player.Click(WareHouse + "next_btn");
            player.Click(WareHouse + "contentBase/pageTemplate1/Cell2");
            Confirm("Btn_Use", 2);
            Assert.Equal("X3", Label(WareHouse + "contentBase/pageTemplate1/Cell2/toolNum"));
            Assert.Equal("血池补充成功", Label("MessageErrorLine/messageboxlabel"));
        }
    }
}
