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

        static int ToolAmount(int id)
        {
            return GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(id).ToolAmount;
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
}
