using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>erin's warehouse: a plant cell opens the plant detail, which raises, teaches, upgrades and sells the plant.</summary>
    public class PlantDetailTests : GameTest
    {
        const string Detail = "PVZ_plantDetail/";

        public PlantDetailTests()
        {
            LogIn("erin", "secret2");
            player.Click("MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/Button_Store");
        }

        void OpenPlant(int cell)
        {
            player.Click("PVZ_windowWareHouse/contentBase/pageTemplate/Cell" + cell);
        }

        static int ToolAmount(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
        }

        string Sprite(string path)
        {
            return player.Find(path).GetComponent<UISprite>().spriteName;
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

            player.Find(Detail + "Right/quality/parent").SendMessage("OnPress", true);
            player.Wait(0.1f);
            Assert.Equal("史诗", Label(Detail + "Right/quality/PlantQualityTips/NextAttr"));
            player.Find(Detail + "Right/quality/parent").SendMessage("OnPress", false);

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
}
