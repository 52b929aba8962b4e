/*
 * Runs the arena main screen: the player's rank, the remaining challenges out of 5, the player's
 * chosen troops with their total power, and the opponents sorted by rank. InitArenaWindow stores
 * the control, fills in the player's info and builds the opponent buttons. When the player has no
 * saved troops, DeployMyTroops opens the troop picker, sends the choice to the server and rebuilds
 * the troop row when the reply arrives. The troop ID list is held in WareHouseManager, and
 * CreateMyTroops reads it again each time it rebuilds.
 */
using LitJson;
using UnityEngine;

//竞技场窗口。

public class ArenaWindow : NGUI_windowBase 
{
    public  UILabel MyRank;//自己的排名。
    public UILabel ChallengTimes;// 剩余挑战次数。

    public UIGrid OpponentRoot;// 敌人的根结点。
    public UIGrid MyToopsRoot;// 自己的兽群根结点。

    public OpponetInfoWindow OpponentInfoWin; //显示玩家信息的窗口。

    public GameObject MyToopsTemplate;// 兽群的模板。
    public GameObject OpponentTemplate;// 敌人的模板。

    private ArenaControl arenaControl;// 竞技场控制器。
    private ArenaData arenaData;//当前竞技场玩家拥有的数据。

    public ArtBigNumController FightPower;
    public  GameObject LiftButton;
    public  GameObject RightButton;

    public void InitArenaWindow(ArenaControl arenaControl, ArenaData arenaData)
    {
        // Keeps the challenge label in step whenever the control reports a new count, for example
        // after buying challenges.
        arenaControl.OnArenaChallengeTimesChange = delegate(int challengeTimes)
        {
            ChallengTimes.text = challengeTimes + "/5";
        };

        // Stored before InitMyArenaInfo because DeployMyTroops, which can be reached from there,
        // reads arenaControl.LeftChallengeTimes.
        this.arenaControl = arenaControl;

        InitMyArenaInfo(arenaData);
        CreateContestTemplate(arenaData);
        // Stored after the lists are built. The troop picker callbacks that read arenaData run
        // later, once the player confirms.
        this.arenaData = arenaData;
    }

    private void InitMyArenaInfo( ArenaData arenaData)
    {
        MyRank.text = arenaData.owner.rank.ToString();
        ChallengTimes.text = arenaData.owner.num + "/5";
        // With no saved troops, the picker opens at once so the player has to choose a lineup.
        if (arenaData.owner.organisms == null || arenaData.owner.organisms.Count == 0)//记录为空那就摆兽群。
        {
            DeployMyTroops();
        }
        else
        {
            // Builds a comma-joined ID list. For organisms 3, 7, 9 the string grows to "3,", then
            // "3,7,", and ends as "3,7,9". Adding to a null string treats it as empty, so a single
            // ID 5 gives "5".
            string orgStr = null;
            for (int i = 0; i < arenaData.owner.organisms.Count; i++)
            {
                if (i == arenaData.owner.organisms.Count - 1)
                {
                    orgStr += arenaData.owner.organisms[i];
                }
                else
                {
                    orgStr = orgStr + arenaData.owner.organisms[i] + ",";
                }
            }
            GameManager.GetInstance().WareHouseManager.UpdateOrgListInArena(orgStr);//更新竞技场所选择的兽群ID。
            CreateMyTroops();//创建成功之后创建显示
        }
    }

    private void CreateMyTroops()  //创建兽群。
    {
        //清空自己的兽群根结点结点。
        for ( int i = MyToopsRoot.transform.childCount - 1; i >= 0 ; i--)
        {
            // The loop counts down and detaches each child before Destroy. Destroy is deferred, so
            // without the detach the grid would still lay out the old children.
            GameObject tempGo = MyToopsRoot.transform.GetChild(i).gameObject;
            tempGo.transform.parent = null;
            Destroy(tempGo);
        }
        
        //创建兽群列表。
        if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() != null)
        {
            decimal sumFightPower = 0m;
            // The scroll arrows appear only when there are 6 or more troops.
            if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().Count < 6)
            {
                LiftButton.SetActive(false);
                RightButton.SetActive(false);
            }
            else
            {
                LiftButton.SetActive(true);
                RightButton.SetActive(true);
            }
            foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena())
            {
                GameObject go = Instantiate(MyToopsTemplate) as GameObject;
                go.transform.parent = MyToopsRoot.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                //初始化自己儿隔离的兽群列表。
                go.GetComponent<ArenaMyToopsButton>().InitMyTroopsInfo(id);
                //添加战斗力显示
                OrganismsInfo info = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(id);
                // Each troop's Power is converted to decimal and added to the sum; the total is
                // shown once, after the loop.
                sumFightPower = sumFightPower + UnityUtilty.ConvertData<decimal>(info.Power);
            }

            MyToopsRoot.repositionNow = true;//激活grid。

            FightPower.ShowBigNumber(sumFightPower.ToString());        
        }

    }

    /// <summary>
    /// Sorts the opponents in place by ascending rank, so the best-ranked comes first. Equal ranks
    /// compare as 0, and List.Sort does not keep their original order.
    /// </summary>
    private void SortData(ArenaData arenaData)
    {
        //从名词排序。
        arenaData.opponent.Sort(delegate(ArenaOpponentData opp1, ArenaOpponentData opp2)
        {
            if (opp1.rank < opp2.rank)
            {
                return -1;
            }
            else if (opp1.rank > opp2.rank)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
    }
    /// <summary>
    /// 创建敌人排名列表。
    /// </summary>
    /// <param name="arenaData"></param>
    private void CreateContestTemplate(ArenaData arenaData)  //创建对手。 
    {
        // Sorting changes arenaData.opponent itself, which is the same list that is later kept in
        // this.arenaData.
        SortData(arenaData);
        //根据arenaData里面自带的敌人信息创建敌人的顺序排名信息列表。
        //第一层数组为对方玩家的信息。
        foreach (ArenaOpponentData info in arenaData.opponent)
        {
            GameObject go = Instantiate(OpponentTemplate) as GameObject;
            go.transform.parent = OpponentRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            //初始化Arena敌人排名列表按钮。
            ArenaOpponentButton button = go.GetComponent<ArenaOpponentButton>();
            go.SetActive(true);//激活。
            button.InitArenaOpponentButton(info);
        }
        OpponentRoot.repositionNow = true;//激活grid。
    }

    /// <summary>
    /// 请求Arena Rank数据，数据回来，打开ArenaRankWindow。
    /// </summary>
    private void OpenArenaRankWindow() //打开竞技场排行榜.
    {
        // Always asks for level 0 of the current season. The rank window opens only if the reply
        // is ArenaRankListData, and failures are ignored.
        arenaControl.RequestCurrentArenaRankList(0, delegate(object obj)
        {
            ArenaRankListData listData = obj as ArenaRankListData;
            if (listData != null)
            {
                //验证打开Arena Window.
                ArenaRankWindow window = GameManager.GetInstance().NGUIManager.OpenWindow<ArenaRankWindow>("ArenaRankWindow");
                // The player's rank is passed on as the label's current text.
                window.InitArenaRankWindow(listData,MyRank.text);
            }
        }, delegate(object obj)
        {
        });

    }
    /// <summary>
    /// 打开战斗报告窗口。
    /// </summary>
    private void OpenBattleReportLogWindow()//打开战斗记录。
    {
        ArenaBattleReportWindow window = GameManager.GetInstance().NGUIManager.OpenWindow<ArenaBattleReportWindow>("ArenaBattleReportWindow");
        window.InitArenaBattleReportWindow(arenaData.log);
    }

    private void DeployMyTroops()//布阵Method，用以简化传参布阵
    {
        GameManager.GetInstance().BattleManager.ChoosePlantControl.OpenWindow();
        // The picker is set up for a DouJiground layout with the remaining challenge count. The
        // first delegate receives the chosen lineup string, and the second runs on cancel.
        GameManager.GetInstance().BattleManager.ChoosePlantControl.InitChoosePlantWindowForLayoutRanks(BattleType.DouJiground, null, arenaControl.LeftChallengeTimes, delegate(string str)
        {
            arenaControl.RequestSetOrganismListInArena(str, delegate(object obj)
            {
                // When owner.rank is 0, the whole arena window is reset through the control
                // instead of rebuilding the row. Otherwise, an empty string leaves the stored
                // troops unchanged.
                if (arenaData.owner.rank == 0)
                {
                    arenaControl.ResetArenaWindow();
                }
                else if (!string.IsNullOrEmpty(str))
                {
                    GameManager.GetInstance().WareHouseManager.UpdateOrgListInArena(str);//更新竞技场所选择的兽群ID。
                    CreateMyTroops();//创建成功之后创建显示
                }
            }, null);
        }, delegate()
        {
            // Cancelling leaves the arena only when no troops are stored; if troops exist, the
            // player stays on this screen.
            if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() == null || GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().Count == 0)
            {
                //取消布阵且没有兽群时，返回主界面。

                MainWindowControl mainControl = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
                ChoosePlantCtrl ss = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;

                mainControl.OpenWindow();
                ss.CloseWindow();
                HideWindow(true);
            }
        });
    }

    public override void ButtonEventBase(GameObject button) //响应按钮事件。
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "return":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                arenaControl.CloseWindow();
                break;
            case "GetReward":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                FellowshipWindowControl fellowShipControl = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
                fellowShipControl.isFromWhereWindow = 0;
                fellowShipControl.OpenFellowShipTagWindow(TagBtn.btn5);
                break;
            case "ArenaRank"://打开排行榜。
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OpenArenaRankWindow();
                break;
            case "BattleReportLog"://打开战斗记录。
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OpenBattleReportLogWindow();
                break;
            case "deployTroops"://布阵。
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Redeploying is allowed only when troops already exist; the first lineup goes
                // through InitMyArenaInfo.
                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() == null || GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().Count <= 0) 
                {
                    return;
                }
                DeployMyTroops();
                
                // Hides the arrows for fewer than 6 troops. It reads the list at the time of the
                // click, before any new lineup comes back.
                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().Count < 6)
                {
                    LiftButton.SetActive(false);
                    RightButton.SetActive(false);
                }
                break;
            case "AddChallengeTimesButton":
                {
                    GameManager.GetInstance().AudioManager.AddSound("button_normal");
                    arenaControl.BuyChallengeTimesInArena();
                }
                break;
            case "RightButton":
            {
                // Each click moves the troop scroll bar up by 0.4. When the value reads exactly 1,
                // the right arrow hides itself and the left arrow is shown instead.
                float value=button.transform.parent.FindChild("ScrollBarMyToops").GetComponent<UIScrollBar>().scrollValue;
                if(value==1)
                {
                    button.SetActive(false);
                    LiftButton.SetActive(true);
                }
                else
                {
                   button.transform.parent.FindChild("ScrollBarMyToops").GetComponent<UIScrollBar>().scrollValue += 0.4f;           
                }
               
            }
                break;
            case "LeftButton":
              {
                  // Mirror of RightButton: each click steps back by 0.4, and at exactly 0 the left
                  // arrow hides itself and the right arrow is shown.
                  float value =button.transform.parent.FindChild("ScrollBarMyToops").GetComponent<UIScrollBar>().scrollValue;
                  if(value==0)
                  {
                      button.SetActive(false);
                      RightButton.SetActive(true);
                  }
                  else
                  {
                      button.transform.parent.FindChild("ScrollBarMyToops").GetComponent<UIScrollBar>().scrollValue -= 0.4f;  
                  } 
              }
                break;
        }
    }
}
