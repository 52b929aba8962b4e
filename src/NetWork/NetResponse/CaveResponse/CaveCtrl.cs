/*
 * Holds the state behind the cave hunting screens: battle type, cave level, floor, viewed player
 * and friend, chosen cave index and difficulty, and the last cave data. OpenWindow creates
 * CaveWindow once until CloseWindow clears that, and SetCaveWindowInfo stores new cave data and
 * re-initializes the window by battle type. CaveTask maps a task cave ID to a battle type, floor
 * and level, fetches that cave info and hands its callback the matching Cave object or null.
 * Challenges run through BattleManager, which closes this window at battle start and reopens the
 * last cave after a quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaveCtrl : ControlBase
{
    //本地数据

    public CaveInfo caveInfoLocal = null;

    //窗口
    private CaveWindow cavewin = null;

    /// <summary>
    /// Set by Handle to the floor of the task's cave range, 1 to 3.
    /// </summary>
    public int Floor = 0;//the current number of floors

    /// <summary>
    /// Backing field of CurrentCaveLevel; SetCaveWindowInfo stores it and the friend box sends it
    /// with each friend's cave request.
    /// </summary>
    public int caveLevel;

    public Action<System.Object> OnBattleStartReduceGold;

    /// <summary>
    /// Set to true by Handle's cave-info handler; nothing in this class clears it.
    /// </summary>
    public bool IsOpenCaveWindowFormCaveTask = false;
    //current caveLevel
    public int CurrentCaveLevel
    {
        get
        {
            return caveLevel;
        }
        set
        {
            caveLevel = value;
        }

    }
    public FriendBoxWindow friendBoxWindow;
    /// <summary>
    /// Position of the friend last picked in the friend box; -1 until then.
    /// </summary>
    public int friendindex = -1;
    public int Challengetype = -1;

    /// <summary>
    /// Assigned when a friend's cave is initialized; its body acts only while IsQuitBattle is true.
    /// </summary>
    public Action OnSetCavefriendTitleInfo;
    private GameObject cavetask;
    private int caveindex = -1;
    private BattleType battleType;

    private int playerid;
    /// <summary>
    /// Initialized with the player's own ID when the control is constructed, so GameManager and its
    /// player info must exist by then.
    /// </summary>
    private int FriendID = GameManager.GetInstance().PlayerManager.playerInfo.player_ID;

    private HardType hardtype;

    /// <summary>
    /// the cave task challenge prefab
    /// </summary>
    /// <param name="caveID">cave task id from control</param>
    /// <param name="OnGetCaveTaskObjSuceessed">receives the cave task challenge object</param>
    public void CaveTask(int caveID, Action<GameObject> OnGetCaveTaskObjSuceessed)
    {
        // The ID ranges do not overlap, so the order of checks does not change the result; each
        // sets battle type, floor, base ID and level for Handle. For example, 83 is own gold:
        // floor 3, level 5, index 83 - 78 = 5, object Cave5. IDs outside 0 to 90 only fetch a
        // language text and never call the callback.
        Debug.Log("Task ID is :" + caveID);
        // Cleared so a result from an earlier task is not returned.
        cavetask = null;
        //MY HUNGTING GOLD
        if (caveID>=79 && caveID <= 90)
        {
            Handle(caveID, 3, 78, 5, BattleType.Myhunt, OnGetCaveTaskObjSuceessed);
        }
        //MY HUNGTING SILVER
        else if (caveID >= 46 && caveID <= 57)
        {
            Handle(caveID, 2, 45, 3, BattleType.Myhunt, OnGetCaveTaskObjSuceessed);
        }
        //MY HUNGTING COPPER
        else if (caveID >= 13 && caveID <= 24)
        {
            Handle(caveID, 1, 12, 1, BattleType.Myhunt, OnGetCaveTaskObjSuceessed);
        }
        //FRIEND HUNGTING GOLD
        else if (caveID >= 67 && caveID <= 78)
        {
            Handle(caveID, 3, 66, -3, BattleType.Frihunt, OnGetCaveTaskObjSuceessed);
        }
        //FRIEND HUNGTING SILVER
        else if (caveID >= 34 && caveID <= 45)
        {
            Handle(caveID, 2, 33, -2, BattleType.Frihunt, OnGetCaveTaskObjSuceessed);
        }
        //FRIEND HUNGTING COPPER
        else if (caveID >= 0 && caveID <= 12)
        {
            Handle(caveID, 1, 0, -1, BattleType.Frihunt, OnGetCaveTaskObjSuceessed);
        }
        //DARK HUNGTING GOLD
        else if (caveID >= 58 && caveID <= 66)
        {
            Handle(caveID, 2, 57, 4, BattleType.Darkhunt, OnGetCaveTaskObjSuceessed);
        }
        //DARK HUNGTING COPPER
        else if (caveID >= 25 && caveID <= 33)
        {
            Handle(caveID, 1, 24, 2, BattleType.Darkhunt, OnGetCaveTaskObjSuceessed);
        }
        else
        {
            GameManager.GetInstance().LanguageManager
                .GetLanguageByName("@CaveTaskIDnull");
        }
    }
    /// <summary>
    /// min1 is subtracted from caveid to get the cave's position on its floor, and level is the
    /// cave level sent with the request for the player's own caves.
    /// </summary>
    private void Handle(int caveid, int floor, int min1, int level, BattleType type, 
Action<GameObject> OnGetcavetaskobj)
    {
        SetCurrentCaveBattleType(type);
        Floor = floor;
        ///<summary>
        ///for cave task
        ///</summary>
        bool IsExist = false;
        // Two callbacks share IsExist: the response handler sets it when caveid is among the
        // returned caves, and the completion callback reads it to pass either null or the cave
        // object, so the result depends on the handler running first.
        GameManager.GetInstance().CaveManager.SendCaveInfo(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, level,
            () =>
            {
                // Positions are 1-based and a zero offset is raised to 1, e.g. ID 0 with base 0
                // gives Cave1 and ID 12 gives Cave12.
                int index = caveid - min1;
                if (index == 0)
                {
                    index++;
                }
                if (!IsExist)
                {
                    OnGetcavetaskobj(null);
                    return;
                }
                else
                {
                    // Reads CaveRoot/Cave<index> under the cave window, so cavewin must have been
                    // created by OpenWindow first.
                    cavetask = cavewin.transform
                        .FindChild("CaveRoot")
                        .FindChild("Cave"+ index).gameObject;
                    if (null != OnGetcavetaskobj)
                    {
                        OnGetcavetaskobj(cavetask);
                    }
                    if (cavetask == null)
                    {
                        Debug.Log("cavetask  is null");
                    }
                    else
                    {
                        Debug.Log("cavetask  is not null");
                    }
                }
            }
            , (System.Object obj) =>
            {
                IsOpenCaveWindowFormCaveTask = true;
                CaveInfo caveinfo = obj as CaveInfo;
                // A max_id of 0 ends the handler before the search, leaving IsExist false so the
                // caller receives null. Every path returns true.
                if (caveinfo.max_id == 0)
                {
                    Debug.Log("你尚未开启当前任务所需的狩猎场洞口");
                    return true;
                }
                foreach (CaveInfos i in caveinfo.caves)
                {
                    if (i.cave_num == caveid)
                    {
                        IsExist = true;
                    }
                }
                if (!IsExist)
                {
                    return true;
                }
                return true;
            }
            );
    }

    public BattleType GetCurrentCaveBattleType()
    {
        return battleType;
    }

    public void SetCurrentCaveBattleType(BattleType type)
    {
        battleType = type;
    }


    public int Getplayerid()
    {
        return playerid;
    }

    public void Setplayerid(int id)
    {
        playerid = id;
    }

    public override string GetControlName()
    {
        // Returns the runtime type name, "CaveCtrl" for this class.
        base.GetControlName();
        return this.GetType().ToString();
    }
    //添加cavetask的下标
    public int GetCaveIndex()
    {
        return caveindex;
    }
    public void SetCaveIndex(int index)
    {
        caveindex = index;
    }
    public HardType GetHardType()
    {
        return hardtype;
    }
    public void SetHardType(HardType tpye)
    {
        hardtype = tpye;
    }
    //添加最新好友ID
    public int GetFriendID()
    {
        return FriendID;
    }

    public void SetFriendID(int playerid)
    {
        this.FriendID = playerid;
    }
    //初始化窗口只调用一次，否则在阻断后开始战斗的时候会崩溃
    private bool hasInitCaveWindow = false;

    public override void OpenWindow()
    {
        base.OpenWindow();
        // The window is created only the first time after construction or CloseWindow, and only if
        // cavewin is null at that point.
        if (!hasInitCaveWindow)
        {
            hasInitCaveWindow = true;
            if (cavewin == null)
            {
                cavewin = GameManager.GetInstance().NGUIManager.OpenWindow<CaveWindow>("CaveWindow");
                // The control and the window both take the friend list from Friendmanager, and the
                // main window is closed while the cave window is shown.
                cavewin.friendslist = GameManager.GetInstance().Friendmanager.friendData.friends_info;
                friendslist = GameManager.GetInstance().Friendmanager.friendData.friends_info;
                GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>().CloseWindow();
            }
        }

    }
    //加载不同的背景
    public void SetCaveWindowInfo(BattleType battleType, int caveLevel, CaveInfo caveInfo)
    {
        this.battleType = battleType;
        this.caveLevel = caveLevel;
        if (caveInfoLocal == null)
        {
            caveInfoLocal = new CaveInfo();
        }
        caveInfoLocal = caveInfo;
        if (cavewin != null)
        {
            // Each of the three battle types re-runs CaveWindowInit; while the once-only flag is
            // still false, own caves open at fixed level 13 and dark caves at 25 instead of
            // caveLevel.
            switch (battleType)
            {
                case BattleType.Frihunt:
                    if (!hasInitCaveWindow)
                    {
                        Debug.Log("1");
                        cavewin.CaveWindowInit(this, caveLevel);
                    }
                    else
                    {
                        Debug.Log("2");
                        // Own caves and a friend's caves init the same way; viewing a friend also
                        // sets OnSetCavefriendTitleInfo, which, when invoked after IsQuitBattle is
                        // set, clears the flag and moves the window back to the friend's cave.
                        if (Getplayerid() == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
                        {
                                Debug.Log("3");
                                cavewin.CaveWindowInit(this, caveLevel);
                            }
                        else
                        {
                            Debug.Log("4");
                            cavewin.CaveWindowInit(this, caveLevel);
                            
                          
                             OnSetCavefriendTitleInfo = () => {

                                 if (IsQuitBattle)
                                 {
                                     Debug.Log("6");
                                     IsQuitBattle = false;
                                     Debug.Log("begin set friend title");
                                     cavewin.QuitBattleGoToFriendCave();
                                 }
                               
                            };
                        }
                    }
                    break;
                case BattleType.Myhunt:
                    if (!hasInitCaveWindow)
                    {
                        cavewin.CaveWindowInit(this,13);

                    }
                    else
                    {
                        cavewin.CaveWindowInit(this, caveLevel);
                    }
                    break;
                case BattleType.Darkhunt:
                    if (!hasInitCaveWindow)
                    {
                        cavewin.CaveWindowInit(this,25);
                    }
                    else
                    {
                        cavewin.CaveWindowInit(this, caveLevel);

                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
           Debug.Log("cavewin is null!!!");
        }
    }


    public void OpenMainWindow()
    {
        // Reopens the main window that OpenWindow closed.
        MainWindowControl mainctrl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainctrl.OpenWindow();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Cleared so the next OpenWindow passes the once-only check again.
        hasInitCaveWindow = false;
        if (cavewin != null)
        {
            cavewin.HideWindow();
        }
        if (friendBoxWindow != null)
        {
            friendBoxWindow.HideWindow();
        }
    }

    public List<FriendInfo> friendslist;

    public bool IsQuitBattle;

    public void OpenFriendBoxWindow()
    {
        friendBoxWindow = GameManager.GetInstance().NGUIManager.OpenWindow<FriendBoxWindow>("FriendBoxWindow");
        TitleWindowControl titlectrl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
        friendBoxWindow.titlewin = titlectrl.titlewin;
        // Each pick in the friend box clears monsters from the CaveWindow found by name, makes
        // that friend the viewed player and FriendID, and stores their position. It then requests
        // their caves at the current caveLevel; on completion the title window shows the friend's
        // info.
        friendBoxWindow.InitFriendBoxWindow(FriendBoxWindow.FriendBoxWindowUseCondition.InCave, (FriendBoxButton friendInfoButton) =>
        {
            GameObject.Find("CaveWindow").GetComponent<CaveWindow>().DestoryMonster();
            SetFriendID(friendInfoButton.friendInfo.id);
            friendindex = friendInfoButton.FriendIndex;
            Setplayerid(friendInfoButton.friendInfo.id);

            GameManager.GetInstance().CaveManager
                .SendCaveInfo(friendInfoButton.friendInfo.id,
                caveLevel, 
                () =>
                {
                    titlectrl.titlewin.InitFriendBaseInfo(friendInfoButton.friendInfo);
                }, null);

        }, null);
    }

    public void OpenChooseOrganismWindow(List<MonsterInfo> monsters, int caveId, int caveLevel)
    {
        // The challenge goes to ServerPath plus "/pvz/index.php/cave/Challenge" with the cave ID
        // and the session cookie, under the current battleType.
        string challengeServerUrl = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/cave/Challenge";
        Hashtable challengeP = new Hashtable();
        challengeP.Add("cave_id", caveId);
        challengeP.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().BattleManager.InitBattle(battleType, challengeServerUrl,
            challengeP, monsters, null);
        // Starting the battle closes the cave window and resets the once-only flag.
        GameManager.GetInstance().BattleManager.OnStartBattleEvent = (obj) =>
        {
            CloseWindow();
        };
        GameManager.GetInstance().BattleManager.OnQuitBattleEvent = (obj) =>
        {
            // Only when a clear handler exists: the last cave is reopened with a combined delegate
            // that runs new_action first, then BattleClearEventHandle.
            if (null != GameManager.GetInstance().BattleManager.BattleClearEventHandle)
            {
                Action new_action = () =>
                {
                    MysticalStoreControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
                    // && binds tighter than ||, so the store data is fetched when there is none
                    // yet or the store reports is_open 1.
                    if (ctrl.mysticalStoreData == null || ctrl.mysticalStoreData != null && ctrl.mysticalStoreData.is_open == 1)
                    {
                        ctrl.GetMysticalStoreData(true, null);
                    }
                };
                GameManager.GetInstance().CaveManager.OpenLastCave(
                    new_action + GameManager.GetInstance().BattleManager.BattleClearEventHandle);
            }
        };
    }
    //decode monster and set hardtype
    public void OpenShowMonsterInfo(int clickmonster)
    {
        Debug.Log("monster:::" + GetCaveIndex());
        // Needs caveInfoLocal from SetCaveWindowInfo and a valid index from SetCaveIndex;
        // clickmonster indexes that cave's monsters.
        MonsterInfo monsterinfo = caveInfoLocal.caves[GetCaveIndex()].monsters[clickmonster];
        cave_monterinfo_tips wind =
        GameManager.GetInstance().NGUIManager.OpenWindow<cave_monterinfo_tips>("cave_monterinfo_tips");
        wind.InitUiRule(monsterinfo, GetHardType());
        
    }
    //宝箱弹窗
    public void OpenCaveRewardInfo()
    {
        Debug.Log("box:::" + GetCaveIndex());//index from the view

        // The same cave index is used here as the ID for the CaveManager lookup.
        CaveBaseInfo cavemonsterinfo = GameManager.GetInstance().CaveManager.
            GetCaveInfoById(GetCaveIndex());

        GameObject box = GameManager.GetInstance().NGUIManager.OpenWindow("cave_reawdinfo_tips");
        box.name = "boxtips";

        Debug.Log("open");
        box.GetComponent<cave_reawdinfo_tips>().
            InitCaveBaseInfo(cavemonsterinfo);
        // Moved under BoxRoot, then local scale is reset to 1, since changing the parent keeps
        // world scale by altering local scale.
        box.transform.parent = GameObject.Find("BoxRoot").transform;
        box.transform.localScale = new Vector3(1, 1, 1);

    }
}
