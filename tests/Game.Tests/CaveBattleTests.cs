using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hunting grounds from the main window: the cave window, the team chooser, the blood pool and the fight.</summary>
    public class CaveBattleTests : GameTest
    {
        const string Caves = "CaveWindow/CaveRoot/";
        const string Chooser = "PVZ_plantChoose/";
        const string Result = "BattleResultWindow/";

        void OpenHunt(string name, string mode)
        {
            LogIn(name, "secret");
            player.Click("MainWindow/GroundRoot/Button_ShouLieChang");
            player.Click("HuntingGrounds/" + mode);
        }

        string[] CaveButtons()
        {
            return player.Find("CaveWindow/CaveRoot").GetComponentsInChildren<CaveButtonInit>().Select(b => b.name).ToArray();
        }

        string Model(string cave)
        {
            UISprite sprite = player.Find(Caves + cave).GetComponentInChildren<UISprite>();
            return sprite == null ? null : sprite.spriteName;
        }

        void OpenChooser(string name)
        {
            OpenHunt(name, "MyHuntButton");
            player.Click(Caves + "Cave1/PVZ_caveButton13");
        }

        [Fact]
        public void ErinOpensACaveForGoldAndCoolsAnotherWithATimeSand()
        {
            OpenHunt("erin", "MyHuntButton");
            Assert.Equal(Enumerable.Range(13, 12).Select(i => "PVZ_caveButton" + i), CaveButtons());
            Assert.Equal("2001", Model("Cave1"));
            Assert.Equal("2002_head", Model("Cave4"));
            Assert.Null(Model("Cave7"));
            Assert.Equal("6/15", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));

            player.Click(Caves + "Cave7/PVZ_caveButton19");
            Assert.Equal("80000", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("洞口开启成功", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("420000", Label("titleWindow/GoldRoot/GoldcoinLable"));

            player.Click(Caves + "Cave4/PVZ_caveButton16");
            Assert.Equal("确定要购买时光沙吗?", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("成功购买1个时光沙", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Caves + "Cave4/PVZ_caveButton16");
            Assert.StartsWith("洞口冷却还需0小时59分钟", Label("OptionDialogWindow/DescribeLabel"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("2002", Model("Cave4"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ACoolingCaveWhoseCountdownRunsOutShowsItsMonster()
        {
            OpenHunt("erin", "MyHuntButton");
            player.Wait(3601);
            Assert.Equal("2002", Model("Cave4"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void FriendCavesStepFromFriendToFriendAndTheSidePanelPicksOne()
        {
            OpenHunt("erin", "FriendButton");
            Assert.Equal(new[] { "PVZ_caveButton1", "PVZ_caveButton2", "PVZ_caveButton3", "PVZ_caveButton4" }, CaveButtons());
            Assert.Equal(new[] { "bob", "carol" }, player.Find("FriendBoxWindow/rootTrans/content").GetComponentsInChildren<FriendBoxButton>().Select(b => b.FriendName.text));

            player.Click("CaveWindow/next_button");
            Assert.Equal("bob", Label("titleWindow/NameLable"));
            player.Click("CaveWindow/next_button");
            Assert.Equal("carol", Label("titleWindow/NameLable"));
            Assert.Equal(new[] { "PVZ_caveButton1", "PVZ_caveButton2", "PVZ_caveButton3" }, CaveButtons());
            player.Click("CaveWindow/previous_button");
            Assert.Equal("bob", Label("titleWindow/NameLable"));
            player.Click("CaveWindow/previous_button");
            Assert.Equal("erin", Label("titleWindow/NameLable"));

            player.Click("FriendBoxWindow/rootTrans/content/1");
            Assert.Equal("carol", Label("titleWindow/NameLable"));
            Assert.DoesNotContain("GoldRoot", player.Show("titleWindow"));
            player.Click("CaveWindow/previous_button");
            Assert.Equal("bob", Label("titleWindow/NameLable"));
            player.Click("CaveWindow/backButton");
            Assert.Equal("erin", Label("titleWindow/NameLable"));
            Assert.Contains("MainWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void DarkCavesGoDownAFloorAndBack()
        {
            OpenHunt("erin", "ELFButton");
            Assert.Equal(Enumerable.Range(25, 6).Select(i => "PVZ_caveButton" + i), CaveButtons());
            player.Click("CaveWindow/nextCaveButton");
            Assert.Equal(new[] { "PVZ_caveButton58", "PVZ_caveButton59", "PVZ_caveButton60" }, CaveButtons());
            Assert.Equal("800", Model("Cave1"));
            Assert.Equal("800_head", Model("Cave2"));
            player.Click("CaveWindow/ButtonLastLayer");
            Assert.Equal("2001", Model("Cave1"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void AliceHasTooLittleGoldForACaveAndTooLowALevelForTheNextFloor()
        {
            OpenHunt("alice", "MyHuntButton");
            player.Click(Caves + "Cave7/PVZ_caveButton19");
            Assert.Equal("开启该洞口需要80000金币,金币不足", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            player.Click("CaveWindow/nextCaveButton");
            Assert.Equal("下一层狩猎场54级开放", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("PVZ_caveButton13", CaveButtons()[0]);
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void APlantGoesIntoASlotAndOutAndALockedSlotIsBoughtForGold()
        {
            OpenChooser("erin");
            Assert.Equal(6, player.Find(Chooser + "MyPlantRoot").GetComponentsInChildren<PVZ_buttonMyPlant>().Count(b => b.Orginfo != null));
            Assert.Equal("0/4", Label(Chooser + "battleplantNum"));
            Assert.Equal("6", Label(Chooser + "ShengYuCount/challengeNum"));

            player.Click(Chooser + "MyPlantRoot/Root1/2");
            Assert.Equal("1/4", Label(Chooser + "battleplantNum"));
            Assert.Equal(60001, player.Find(Chooser + "BattleRoot/BattlePlant1").GetComponent<PVZ_buttonBattlePlant>().orgInfo.Id);
            Assert.Contains("mask", player.Show(Chooser + "MyPlantRoot/Root1/2"));
            player.Click(Chooser + "MyPlantRoot/Root1/2");
            Assert.Equal("0/4", Label(Chooser + "battleplantNum"));
            Assert.DoesNotContain("mask", player.Show(Chooser + "MyPlantRoot/Root1/2"));

            Assert.Equal("ico_canOpen", player.Find(Chooser + "BattleRoot/BattlePlant5/BG_Obj").GetComponent<UITexture>().mainTexture.name);
            player.Click(Chooser + "BattleRoot/BattlePlant5");
            Assert.Equal("9000", Label("OptionDialogWindow/PriceRoot/Price"));
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("0/5", Label(Chooser + "battleplantNum"));
            Assert.Equal("491000", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void EnemyInfoShowsTheMonstersAndTheCaveRewardsAndVipInfoItsPrivileges()
        {
            OpenChooser("erin");
            player.Click(Chooser + "VIPAndDownInfoRoot/ButtonShow");
            Assert.Equal("2001", player.Find("downInformation/monstersroot/Monster0").GetComponentInChildren<UISprite>().spriteName);
            Assert.Equal("2002", player.Find("downInformation/monstersroot/Monster1").GetComponentInChildren<UISprite>().spriteName);
            player.Click("downInformation/BoxRoot/BoxButton");
            cave_reawdinfo_tips tips = Hidden<cave_reawdinfo_tips>("downInformation/BoxRoot");
            Assert.Equal("青铜洞口1", tips.holeName.text);
            Assert.Equal("Lv3 - Lv8", tips.levelLimit.text);
            Assert.Equal("挑战花费:200", tips.challengeCost.text);
            Assert.Equal(new[] { "青铜宝箱", "进化之种" }, tips.awardInfo.Where(l => l.gameObject.activeSelf).Select(l => l.text));
            player.Click("downInformation/buttonClose");
            Assert.Equal("0/4", Label(Chooser + "battleplantNum"));

            player.Click(Chooser + "VIPAndDownInfoRoot/ButtonVIP");
            Assert.Equal("续费VIP", Label("PVZ_VIPPrivileges/ButtonOpenVip/Bottonlabel"));
            player.Click("PVZ_VIPPrivileges/ButtonClose");
            Assert.DoesNotContain("PVZ_VIPPrivileges", player.Show(null));
            Assert.Contains(Chooser.TrimEnd('/'), player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheBloodPoolSwitchesAutoRestoreAndALiquidFillsIt()
        {
            OpenChooser("erin");
            player.Click(Chooser + "Button_bloodPool");
            Assert.Equal("12500/20000", Label("PVZ_windowBloodPool/currentblood"));
            Assert.Equal("自动回血:关闭", Label("PVZ_windowBloodPool/ButtonSwitch/Isopentext"));
            player.Click("PVZ_windowBloodPool/ButtonSwitch");
            Assert.Equal("自动回血:开启", Label("PVZ_windowBloodPool/ButtonSwitch/Isopentext"));

            player.Click("PVZ_windowBloodPool/Button_sure");
            Assert.Equal("X5", Label("PVZ_windowBloodLiquid/00/minNum"));
            Assert.Equal("X0", Label("PVZ_windowBloodLiquid/01/MediumNum"));
            player.Click("PVZ_windowBloodLiquid/01");
            Assert.DoesNotContain("OptionDialogWindow", player.Show(null));
            player.Click("PVZ_windowBloodLiquid/00");
            player.Click("OptionDialogWindow/SureButton");
            Assert.Equal("13000/20000", Label("PVZ_windowBloodPool/currentblood"));
            Assert.Equal("自动回血:开启", Label("PVZ_windowBloodPool/ButtonSwitch/Isopentext"));
            Assert.DoesNotContain("PVZ_windowBloodLiquid", player.Show(null));
            player.Click("PVZ_windowBloodPool/Button_sure");
            Assert.Equal("X4", Label("PVZ_windowBloodLiquid/00/minNum"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void ErinWinsTheFightAndReturnsToTheCavesWithAHuntLessAndHerTeamKept()
        {
            OpenChooser("erin");
            player.Click(Chooser + "MyPlantRoot/Root1/1");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(20);
            Assert.Equal("erin", Label("BattleTitle/MyRoot/MyName"));
            Assert.Equal("3/3", Label("BattleTitle/HuiHeLabel"));
            Transform fighters = player.Find("BattleWindow/BattleObjectRoot").transform;
            Assert.Equal(new[] { "60001" }, fighters.Cast<Transform>().Select(t => t.name));
            Assert.Equal(0.8f, fighters.Find("60001").GetComponent<PVZ_organisms_ctrl>().bloodbarCtrl.HpBar.fillAmount, 3);

            Assert.Contains("ScuessAnimation", player.Show(Result.TrimEnd('/')));
            Assert.Equal("LV.40+[ffff00]1[-]", Label(Result + "MyBattleOrgRoot/BattleOrgTemplate(Clone)/Grade"));
            BattleRewardButton[] rewards = player.Find(Result + "RewardRoot/RewardItemRoot").GetComponentsInChildren<BattleRewardButton>();
            Assert.Equal(new[] { "进化之种 X3", "时光沙 X1" }, rewards.Select(r => r.RewardName.text + " " + r.RewardCount.text));

            player.Click(Result + "Return");
            Assert.Equal("5/15", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            Assert.Equal("499800", Label("titleWindow/GoldRoot/GoldcoinLable"));
            Assert.Equal(12, CaveButtons().Length);
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            player.Click(Caves + "Cave1/PVZ_caveButton13");
            Assert.Equal("1/4", Label(Chooser + "battleplantNum"));

            player.Click(Chooser + "Buttonclose");
            player.Click(Caves + "Cave2/PVZ_caveButton14");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(300);
            Assert.Equal("20/21", Label("BattleTitle/HuiHeLabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void DeadAndGardenPlantsAreRefusedAndAnEmptyTeamDoesNotFight()
        {
            OpenChooser("erin");
            player.Click(Chooser + "MyPlantRoot/Root1/5");
            Assert.Equal("植物生命为0,不能出战", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Chooser + "MyPlantRoot/Root1/3");
            Assert.Equal("花园中的植物不能出战", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("0/4", Label(Chooser + "battleplantNum"));
            player.Click(Chooser + "ButtonBegin");
            Assert.Equal("请先选择出战植物", Label("MessageErrorLine/messageboxlabel"));
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void TheTeamHoldsNoMorePlantsThanTheOpenSlots()
        {
            LogIn("alice", "secret");
            GameManager.GetInstance().PlayerManager.playerInfo.open_cave_grid = 1;
            player.Click("MainWindow/GroundRoot/Button_ShouLieChang");
            player.Click("HuntingGrounds/MyHuntButton");
            player.Click(Caves + "Cave1/PVZ_caveButton13");
            player.Click(Chooser + "MyPlantRoot/Root1/0");
            Assert.Equal("1/1", Label(Chooser + "battleplantNum"));
            player.Click(Chooser + "MyPlantRoot/Root1/1");
            Assert.Equal("出战格子已满", Label("MessageErrorLine/messageboxlabel"));
            Assert.Equal("1/1", Label(Chooser + "battleplantNum"));
        }

        [Fact]
        public void TheMonsterValuesGoDownOnEasyAndUpOnHard()
        {
            OpenChooser("erin");
            player.Click(Chooser + "HardTypeRoot/commonModel/Checkbox_easy");
            player.Click(Chooser + "VIPAndDownInfoRoot/ButtonShow");
            player.Click("downInformation/monstersroot/Monster1");
            cave_monterinfo_tips tips = Hidden<cave_monterinfo_tips>("downInformation/monstersroot/Monster1");
            Assert.Equal(new[] { "路障僵尸", "640.0", "72.0" }, new[] { tips.Name.text, tips.HP.numLabel.text, tips.Attack.numLabel.text });

            player.Click("downInformation/buttonClose");
            player.Click(Chooser + "HardTypeRoot/commonModel/Checkbox_hard");
            player.Click(Chooser + "VIPAndDownInfoRoot/ButtonShow");
            player.Click("downInformation/monstersroot/Monster1");
            tips = Hidden<cave_monterinfo_tips>("downInformation/monstersroot/Monster1");
            Assert.Equal(new[] { "960.0", "108.0" }, new[] { tips.HP.numLabel.text, tips.Attack.numLabel.text });
        }

        [Fact]
        public void ALostFightOffersImprovementsGivesNoRewardAndTakesTheDeadPlantOutOfTheTeam()
        {
            OpenChooser("alice");
            player.Click(Chooser + "MyPlantRoot/Root1/0");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(20);
            string result = player.Show(Result.TrimEnd('/'));
            Assert.Contains("FailAnimation", result);
            Assert.DoesNotContain("ScuessAnimation", result);
            Assert.DoesNotContain("RewardRoot", result);
            Assert.DoesNotContain("BattleOrgTemplate", result);
            player.Click(Result + "ImproveRoot/TalentButton");
            Assert.Equal("该功能20级开放", Label("MessageErrorLine/messageboxlabel"));

            player.Click(Result + "Return");
            Assert.Equal("7/10", Label("titleWindow/ChallengeRoot/ChallengeNumLable"));
            player.Click(Caves + "Cave1/PVZ_caveButton13");
            Assert.Equal("0/2", Label(Chooser + "battleplantNum"));
            player.Click(Chooser + "MyPlantRoot/Root1/0");
            Assert.Equal("植物生命为0,不能出战", Label("MessageErrorLine/messageboxlabel"));
            player.Click(Chooser + "MyPlantRoot/Root1/1");
            player.Click(Chooser + "ButtonBegin");
            player.Wait(20);
            Assert.Equal("2/2", Label("BattleTitle/HuiHeLabel"));
            Assert.Equal(0, PlayerLoop.ExceptionCount);
        }

        [Fact]
        public void WithNoHuntsLeftBeginOpensTheChallengeBooks()
        {
            OpenChooser("erin");
            player.Click(Chooser + "MyPlantRoot/Root1/0");
            GameManager.GetInstance().PlayerManager.playerInfo.hunt_count = 0;
            player.Click(Chooser + "ButtonBegin");
            Assert.Equal("5", Label("UseVipOrChallengeBookWindow/ToolItem1/LeftItemAcount"));
            Assert.Equal("高级挑战书", Label("UseVipOrChallengeBookWindow/ToolItem2/RightItemLabel"));
            Assert.DoesNotContain("BattleWindow", player.Show(null));
            Assert.Equal("500000", Label("titleWindow/GoldRoot/GoldcoinLable"));
        }
    }
}
