using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The new player's tutorial: a role made in the register window is led through the first battle, the garden, the evolve
    /// and the friend hunt on the tutorial's own data, each step on the game's own messages; then the skip.</summary>
    public class TutorialTests : GameTest
    {
        const string Guide = "NewPlayerGuideWindow";
        const string Words = Guide + "/leftWords/typeWriterWords";
        const string Drawer = "GardenWareHouseWindow/MyPlantInWareHouse/Panel/myPlant_offset/";
        const string Cells = "GardenWindow/gardenPosition/Cell";
        const string Bottom = "MainWindow/BottomBtnRight/RightBottomButtons/BottomRoot/FunctionButtonRoot/";

        void Register()
        {
            LogIn("lily", "pw2");
            player.Type("RegisterWindow/NickName", "小豌豆");
            player.Click("RegisterWindow/DetermineButton");
        }

        void Next(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                player.Click(Guide);
            }
        }

        /// <summary>From the welcome through the canned battle, lost, and the talk after it, to the garden button.</summary>
        void ToTheGarden()
        {
            Register();
            Assert.Equal("欢迎来到植物的世界！我是蓝公主，让我带你熟悉这里吧。", Label(Words));
            Next(2);
            player.Wait(20);
            Assert.Contains("FailAnimation", player.Show("BattleResultWindow"));
            player.Click("BattleResultWindow/Return");
            Assert.Equal("哈哈哈，小小的植物也想挡住我的僵尸大军？", Label(Guide + "/rightWords/dukeWords"));
            Next(3);
            Assert.Equal("战斗掉落了碎片，已经放进仓库了。我们先去花园看看吧！", Label(Words));
            Next();
        }

        string Model(int cell)
        {
            PVZ_organisms_ctrl model = player.Find(Cells + cell + "/OrgPosition").GetComponentInChildren<PVZ_organisms_ctrl>();
            return model == null ? null : model.name;
        }

        void Tap(string path)
        {
            player.Find(path).SendMessage("OnPress", true);
            player.Find(path).SendMessage("OnPress", false);
            player.Click(path);
        }

        [Fact]
        public void ANewRoleIsLedThroughTheGardenTheEvolveAndTheFriendHuntToTheEnd()
        {
            ToTheGarden();
            player.Click("MainWindow/GroundRoot/Button_HuaYuan");
            Assert.Equal("这是你的花园，点击花盆把植物种进去吧。", Label(Words));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_PutInPlant");
            Tap(Drawer + "345949");
            Tap(Drawer + "345950");
            Assert.Equal("1101(Clone)", Model(4));
            Assert.Equal("1001(Clone)", Model(5));
            player.Click("GardenWareHouseWindow/CloseBtn");
            Assert.Equal("植物种好了，点击浇水让它们长得更好吧。", Label(Words));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_Watering");
            Assert.Equal("1/3", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Next();
            player.Click("GardenWindow/RightBottomButtons/Button_RecyclePlant");
            Assert.Null(Model(4));
            player.Click("GardenWindow/LeftBottomButtons/Button_GoBack");
            Assert.Equal("花园学会了，接下来去强化工厂让植物变强吧！", Label(Words));

            Next();
            player.Click(Bottom + "Button_Intensify");
            Assert.Equal("选择紫爱花", Label(Guide + "/textRoot/textLabel"));
            player.Click("CompoundWindow/contentBase/pageTemplate/Cell2");
            player.Click("CompoundWindow/evolvePanel/OneKeyButton1");
            Assert.Equal("确定花费10点券一键进化紫爱花吗?", Label("OptionWindow/MainDescibe"));
            player.Click("OptionWindow/Btn_Sure");
            Assert.Equal("植物成功进化为紫魅花", Label("PlantChangeWindow/titleName"));
            player.Click("PlantChangeWindow/ButtonSure");
            player.Click("CompoundWindow/ButtonClose");
            Assert.Equal("植物变强了，去好友的狩猎场打僵尸吧！", Label(Words));

            Next();
            player.Click("MainWindow/GroundRoot/Button_ShouLieChang");
            player.Click("HuntingGrounds/FriendButton");
            player.Click("CaveWindow/CaveRoot/Cave1/PVZ_caveButton1");
            Assert.Equal("依次选择两只植物出战", Label(Guide + "/textRoot/textLabel"));
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/0");
            player.Click("PVZ_plantChoose/MyPlantRoot/Root1/1");
            Assert.Equal("2/2", Label("PVZ_plantChoose/battleplantNum"));
            player.Click("PVZ_plantChoose/ButtonBegin");
            player.Wait(20);
            Assert.Contains("ScuessAnimation", player.Show("BattleResultWindow"));
            Assert.Equal(new[] { "进化之种", "时光沙" }, player.Find("BattleResultWindow/RewardRoot/RewardItemRoot").GetComponentsInChildren<UILabel>()
                .Where(l => l.name == "RewardName").Select(l => l.text));
            player.Click("BattleResultWindow/Return");
            player.Click("CaveWindow/backButton");
            Assert.Equal("恭喜你完成了新手引导，去任务里看看吧！", Label(Words));

            Next();
            string screen = player.Show(null);
            Assert.DoesNotContain(Guide, screen);
            Assert.Contains("PVZ_WindowTask", screen);
            Assert.Equal(0, GameManager.GetInstance().PlayerManager.playerInfo.is_new);
            Assert.Equal(164, GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(50102).Pid);
            Assert.Null(GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(345950));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheSkipEndsTheTutorialAndTheServerAnswersAgain()
        {
            ToTheGarden();
            player.Click(Guide + "/SkipLabel");
            Assert.DoesNotContain(Guide, player.Show(null));
            Assert.Equal(0, GameManager.GetInstance().PlayerManager.playerInfo.is_new);
            // The tutorial's own garden (no watering yet) is no longer served: the garden is the server's.
            player.Click("MainWindow/GroundRoot/Button_HuaYuan");
            Assert.Equal("2/3", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            player.Click("GardenWindow/LeftBottomButtons/Button_GoBack");
            Assert.DoesNotContain(Guide, player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }
    }
}
