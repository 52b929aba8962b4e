using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void HoldingTheSoulAndTalentBallsShowsTheirTipsUntilReleasedAndAPlantWithoutSoulHasNone()
        {
            OpenRanking("erin");
            GameObject soul = player.Find(Rank + "Talent/plantSoulButton");
            soul.SendMessage("OnPress", true);
            player.Wait(0.1f);
            Assert.Equal("X 2", Label("PlantRankSoulTips/SoulLabel"));
            Assert.Equal("10%", Label("PlantRankSoulTips/bloodLabel"));
            soul.SendMessage("OnPress", false);
            player.Settle();
            Assert.DoesNotContain("PlantRankSoulTips", player.Show(null));

            GameObject talent = player.Find(Rank + "Talent/plantTalentButton");
            talent.SendMessage("OnPress", true);
            player.Wait(0.1f);
            string[] talents = player.Find("PlantRankTalentTips").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
            Assert.Equal(new[] { "猛攻  Lv2   攻击增加   40", "光盾  Lv1   免伤概率   5%" }, talents);
            talent.SendMessage("OnPress", false);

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
            Assert.Equal(new[] { "NO.1", "NO.163", "NO.164", "NO.1001", "NO.1002", "NO.1101", "NO.1201" }, Pictures());
            Assert.Equal("1", Label(Book + "AllPageLabel"));

            player.Click(Book + "Pictures/Picture6");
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
            Assert.Equal(new[] { "NO.1", "NO.163", "NO.164", "NO.1001", "NO.1002", "NO.1101", "NO.1201" }, Pictures());
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
