/*
 * Controls the plant-choose window and the blood-pool panel. It stores the battle type, monster
 * list, stone dungeon info, request URL and parameters from a battle setup, so
 * OpenCurrentOranismChooseWindow can reopen the window with the same values. Init registers a
 * network handler and Dispose removes it. The handler opens and fills the panel from blood-pool
 * info replies (1058) and flips the auto-restore state on toggle replies (1059).
 * OpenBloodPoolWindow and AutoAddBlood build those two requests.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public class ChoosePlantCtrl : ControlBase
{
    // 可放置宠物的格子个数
    public int opengridnum = 0;

    public List<int> battleplantlist = null;

    public PlantChooseWindow plantChooseWin;
    private string currentBattleUrl;
    private Hashtable hash;
    private BattleType battletype;
    private List<MonsterInfo> monsterInfo;


    public StoneFuBenInfo storefubeninfo;
    public bool IsformServerBattle = false;




    //血池


    private PVZ_windowBloodPool bloodpool;
    public string maxhp = string.Empty;
    /// <summary>
    /// Auto-restore state read from the server. It stays -1 until a 1058 reply sets it, and the
    /// toggle handler only flips between 1 and 0.
    /// </summary>
    public int isopen = -1;


    protected override void Init()
    {
        base.Init();
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }

    public override string GetControlName()
    {
        base.GetControlName();
        return this.GetType().ToString();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        plantChooseWin = GameManager.GetInstance().NGUIManager.OpenWindow<PlantChooseWindow>("PVZ_plantChoose");
    }

    /// <summary>
    /// Stores the setup only when the window is already referenced. If plantChooseWin is null
    /// nothing is kept, and a later OpenCurrentOranismChooseWindow replays the earlier values.
    /// </summary>
    public void InitChoosePlantWindowForBattle(BattleType battletype,List<MonsterInfo> monsterInfo,StoneFuBenInfo storefubeninfo,string url,Hashtable hash)
    {
        if (plantChooseWin != null)
        {
            this.battletype = battletype;
            this.monsterInfo = monsterInfo;
            this.storefubeninfo = storefubeninfo;
            this.currentBattleUrl = url;
            this.hash = hash;
            plantChooseWin.InitChoosePlantWindowForBattle(this, monsterInfo,storefubeninfo, battletype,url,hash);
        }
    }

    /// <summary>
    /// Reopens the window and replays the stored battle setup. DownInformation's close button calls
    /// this.
    /// </summary>
    public void OpenCurrentOranismChooseWindow()
    {
        OpenWindow();

        if (plantChooseWin != null)
        {
            plantChooseWin.InitChoosePlantWindowForBattle(this, monsterInfo, storefubeninfo, battletype, currentBattleUrl, hash);
        }
    }

    public void SetChallengeTimesInfoForTerritory(string challengeCost, string leftChallengeTimes)
    {
        plantChooseWin.SetChallengeTimesInfoForTerritory(challengeCost, leftChallengeTimes);
    }

    /// <summary>
    /// Clears the stored URL and parameters, so a later OpenCurrentOranismChooseWindow passes null
    /// for them. The window is opened only if no reference is held yet.
    /// </summary>
    public void InitChoosePlantWindowForLayoutRanks(BattleType battletype, object par1, object par2, Action<string> OnPlantChooseWindowOkEvent, Action OnPlantChooseWindowCloseEvent)
    {
        this.battletype = battletype;
        this.currentBattleUrl = null;
        this.hash = null;

        if (plantChooseWin == null)
        {
            OpenWindow();
        }

        plantChooseWin.InitChoosePlantWindowForLayoutRanks(this, par1, par2, battletype, OnPlantChooseWindowCloseEvent, OnPlantChooseWindowOkEvent);


    }
    public Action OnBattleStartReduceGold;

    /// <summary>
    /// Opens the window by name without storing it in plantChooseWin, so the other methods here do
    /// not see this instance. It also hides the window's difficulty, VIP and remaining-count parts.
    /// </summary>
    public void OpenSpanServerChooseOrganismWindow()
    {

        GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_plantChoose");
        obj.GetComponent<PlantChooseWindow>().HardTypeRoot.SetActive(false);
        obj.GetComponent<PlantChooseWindow>().VIPAndDownInfoRoot.SetActive(false);
        obj.GetComponent<PlantChooseWindow>().ShengYuCount.SetActive(false);
    }

    /// <summary>
    /// Clear empties the list objects themselves, including the monster list passed into
    /// InitChoosePlantWindowForBattle. Removing the handler added in Init stops network replies
    /// from reaching this controller.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (battleplantlist != null)
        {
            battleplantlist.Clear();
        }

        battleplantlist = null;

        if (monsterInfo != null)
        {
            monsterInfo.Clear();
        }

        monsterInfo = null;

        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (plantChooseWin != null)
        {
            plantChooseWin.HideWindow();
        }
    }

    void ReceiveNetMessageHandle(NetRequestNode netNode, net_state state)
    { 
        // The ID and the description must both match the values OpenBloodPoolWindow uses when it
        // creates the node.
        if (netNode.ID == 1058 && netNode.description == "HpPoolInfo")
        {

            Debug.LogError("hp pool info ::" + netNode.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                Debug.LogError("----netNode.JsonData.ContainsKey");
                string hp = string.Empty;
                // Each field may arrive as a string or a number. Any other type leaves the value
                // as it was: maxhp keeps its last value, hp stays empty and isopen is unchanged. A
                // non-numeric string for hp_restore_state makes int.Parse throw.
                if (netNode.JsonData.ContainsKey("max_pool_hp"))
                {
                    if (netNode.JsonData["max_pool_hp"].Type == JSONValueType.String)
                    {
                        maxhp = netNode.JsonData["max_pool_hp"].Str;
                    }
                    else if (netNode.JsonData["max_pool_hp"].Type == JSONValueType.Number)
                    {
                        maxhp = netNode.JsonData["max_pool_hp"].ToString();
                    }
                }

                if (netNode.JsonData.ContainsKey("hp_pool"))
                {
                    if (netNode.JsonData["hp_pool"].Type == JSONValueType.String)
                    {
                        hp = netNode.JsonData["hp_pool"].Str;
                    }
                    else if (netNode.JsonData["hp_pool"].Type == JSONValueType.Number)
                    {
                        hp = netNode.JsonData["hp_pool"].ToString();
                    }
                }
                if (netNode.JsonData.ContainsKey("hp_restore_state"))
                {
                    if (netNode.JsonData["hp_restore_state"].Type == JSONValueType.Number)
                    {
                        isopen = (int)netNode.JsonData["hp_restore_state"].Number;
                    }
                    else if (netNode.JsonData["hp_restore_state"].Type == JSONValueType.String)
                    {
                        isopen = int.Parse(netNode.JsonData["hp_restore_state"].Str);
                    }
                }


                // The panel is opened and filled only while no reference is held. Later replies
                // still update maxhp and isopen but do not refresh the panel.
                if (bloodpool == null)
                {
                    bloodpool = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_windowBloodPool>("PVZ_windowBloodPool");
                    this.bloodpool.InitPanle(hp, maxhp, isopen);
                }

            }
            #region 血池请求
        }
        else if (netNode.ID == 1059 && netNode.description == "SetRHS")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // A successful toggle flips the locally held state and the panel label instead of
                // reading a new state from the reply. It uses bloodpool, so an earlier 1058 reply
                // must have opened the panel. If isopen is still -1, neither branch runs and
                // IsOpen is set to -1.
                if (isopen == 1)
                {
                    isopen = 0;
                    bloodpool.Isopentext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_11");
                }
                else if (isopen == 0)
                {
                    isopen = 1;
                    bloodpool.Isopentext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_10");
                }
                bloodpool.IsOpen = isopen;
            }
        }
        #endregion
    }

    #region 血池请求消息
    public void OpenBloodPoolWindow()
    {
        // Sends the session cookie. The reply arrives in ReceiveNetMessageHandle as node 1058.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/HpPoolInfo";
        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode reqnode = GameManager.GetInstance().NetWorkManager.CreateNetNode("HpPoolInfo", 1058, url, hash);
        // Clearing the queue first means this node runs on its own, without the full-screen
        // loading cover.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(reqnode);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    public void AutoAddBlood(int type)
    {
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/SetRHS";
        Hashtable hash = new Hashtable();
        // type is sent as the switchs value. The 1059 reply is handled by flipping isopen, not by
        // using type.
        hash.Add("switchs", type);
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode reqnode = GameManager.GetInstance().NetWorkManager.CreateNetNode("SetRHS", 1059, url, hash);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(reqnode);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    #endregion

}
