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
}
