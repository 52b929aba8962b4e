/*
 * Controls the world dungeon and stone dungeon screens. It sends requests through FuBenManager,
 * and their callbacks open or refresh FuBenWorldWindow, StoreFuBenCaveWindow, the star reward
 * window and the rank window. On the world path, OpenWorldCopyWindow records currentSenceID, opens
 * the window on the first response and refreshes it afterwards. ChallengeWorldCopy starts a
 * battle, and on quit calls OpenWorldCopyWindow again for the same scene. The stone path keeps its
 * chapter ID on FuBenManager. FuBenWorldTask and BijouFuBenTask map a level ID to its map or
 * chapter, open that screen, and hand the level's GameObject, or null, to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FuBenCtrl : ControlBase
{
    public StoreFuBenCaveWindow storefubenwin;
    private GameObject StarAwardUI;

    public PVZ_dungeonsRankWindow Rankwin;
    public FuBenFinifhRank finishdata;
    public FuBenFinifhRank medaldata;
    public FuBenFirstRankInfo firstdata;


    /// <summary>
    /// Holds the first world map message received. OpenWorldFuBenWindow sets it once and does not
    /// replace it later.
    /// </summary>
    private PVZ_DungeonMapMSG data;

    /// <summary>
    /// Holds the scene last requested by OpenWorldCopyWindow. UpdataWorldFuBenWindow and the world
    /// battle quit handler both reuse it.
    /// </summary>
    private int currentSenceID;

    private Vector3 CurrentGuanQiaPosition;
    private GameObject CurrentGuanQia;
    /// <summary>
    /// Seeded from the first map message's integral. Within this class, only SetCurrentIntegral
    /// changes it.
    /// </summary>
    private int CurrentIntegral;//记住当前进度条所在的值

    private FuBenWorldWindow fubenWorldWin;

    /// <summary>
    /// Stone dungeon chapter data. AddCount reads its buy_max_count as the dialog limit and lowers
    /// it on purchase.
    /// </summary>
    public StoneDungeonChapInfoClass Sencedata;

    public override string GetControlName()
    {
        base.GetControlName();
        return base.GetType().ToString();
    }
    public Vector3 GetCurrentGuanQiaPosition()
    {
        return this.CurrentGuanQiaPosition;
    }

    public void SetCurrentGuanQiaPosition(Vector3 pos)
    {
        this.CurrentGuanQiaPosition = pos;
    }

    public GameObject GetCurrentGuanQia()
    {
        return this.CurrentGuanQia;
    }

    public void SetCurrentGuanQia(GameObject go)
    {
        this.CurrentGuanQia = go;
    }

    public int GetCurrentIntegral()
    {
        return this.CurrentIntegral;
    }
    public void SetCurrentIntegral(int num)
    {
        this.CurrentIntegral = num;
    }

    public void OpenWorldFuBenWindow(PVZ_DungeonMapMSG FuBenWorldData)
    {
        int MapID = GameManager.GetInstance().FuBenManager.GetsenceID();
        Debug.LogError("senceid:::" + MapID);

        this.fubenWorldWin = GameManager.GetInstance().NGUIManager.OpenWindow<FuBenWorldWindow>("PVZ_window_dungeons");
        // The map index is the FuBenManager scene ID minus one, e.g. scene 3 shows Maps[2]. That
        // scene ID must be set before the response arrives.
        fubenWorldWin.InitWindowData(FuBenWorldData, MapID - 1);


        MainWindowControl mainwincontrol = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
        // The main window is closed once the dungeon window is open.
        mainwincontrol.CloseWindow();
        Debug.LogError("------------OpenWorldFuBenWindow------------");
        // Only the first message is kept. Later calls leave data and CurrentIntegral unchanged.
        if (this.data == null)
        {
            this.data = FuBenWorldData;
            this.SetCurrentIntegral(FuBenWorldData.integral);
        }
        else
        {
            if (FuBenWorldData.integral != this.GetCurrentIntegral())
            {

            }
        }


    }

    /// <summary>
    /// Refreshes the existing window, using currentSenceID from OpenWorldCopyWindow to pick the
    /// map. fubenWorldWin must already be set.
    /// </summary>
    public void UpdataWorldFuBenWindow(PVZ_DungeonMapMSG FuBenWorldData)
    {
        fubenWorldWin.InitWindowData(FuBenWorldData, currentSenceID - 1);
    }

    /// <summary>
    /// 进入世界副本界面
    /// </summary>
    public void OpenWorldCopyWindow(int sceneId, Action OnFinishOpenWindowEvent)
    {
        this.currentSenceID = sceneId;

        // The response is cast to PVZ_DungeonMapMSG. The first response opens the window and later
        // ones refresh it. OnFinishOpenWindowEvent runs after either path and may be null.
        GameManager.GetInstance().FuBenManager.SendFuBenWorldInfo(sceneId, delegate(object obj)
        {
            var fubendata = obj as PVZ_DungeonMapMSG;

            if (this.fubenWorldWin == null)
            {
                OpenWorldFuBenWindow(fubendata);
            }
            else
            {
                UpdataWorldFuBenWindow(fubendata);
            }

            if (OnFinishOpenWindowEvent != null)
            {
                OnFinishOpenWindowEvent();
            }
        });
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (this.fubenWorldWin != null)
        {
            // Besides the base close, this hides the world window when one exists.
            this.fubenWorldWin.HideWindow(true);
        }
    }

    /// <summary>
    /// 挑战副本
    /// </summary>
    public void ChallengeWorldCopy(int guanqiaID)
    {
        // The battle request is the URL plus a hash holding the level ID and session cookie.
        // BattleManager performs the request.
        string URL = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/fuben/Challenge";
        Hashtable hash = new Hashtable();
        hash.Add("cid", guanqiaID);
        Debug.LogError("url::" + URL);
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);


        GameManager.GetInstance().BattleManager.InitBattle(BattleType.World, URL, hash, null, null);
        // These handlers are assigned after InitBattle and replace any set earlier. On start, the
        // dungeon battle window is hidden if one is found.
        GameManager.GetInstance().BattleManager.OnStartBattleEvent = delegate (object obj)
        {
            var fubenWindow = GameManager.GetInstance().NGUIManager.GetWindowByType<PVZ_window_dungeonsBattle>() as PVZ_window_dungeonsBattle;

            if (fubenWindow != null)
            {
                fubenWindow.HideWindow(true);
            }
        };
        GameManager.GetInstance().BattleManager.OnQuitBattleEvent = delegate (object obj)
        {
            // On quit, the world screen is requested again for the same scene.
            // BattleClearEventHandle is passed as the finish callback, so it runs after the window
            // refreshes.
            this.OpenWorldCopyWindow(this.currentSenceID, GameManager.GetInstance().BattleManager.BattleClearEventHandle);
        };

    }

    public void OpenStoneFuBenWindow()
    {
        // Only sends the stone chapter request; no window is opened here.
        GameManager.GetInstance().FuBenManager.SendStoneFuBenSenceInfo();
    }

    /// <summary>
    /// Creates the cave window on first use and reuses it after that. The chapter map window, found
    /// by name, is hidden when present.
    /// </summary>
    public void OpenStoreFuBenCaveWindow(StoreFuBenCaveInfo caveinfo)
    {
        if (storefubenwin == null)
        {
            storefubenwin = GameManager.GetInstance().NGUIManager.OpenWindow<StoreFuBenCaveWindow>("StoreFuBenCaveWindow");
        }

        storefubenwin.InitCaveData(caveinfo);

        // GameObject.Find gives null when nothing matches. Comparing with false uses Unity's
        // implicit object-to-bool conversion.
        if (GameObject.Find("WindowStoneDungeons") != false)
        {
            GameObject.Find("WindowStoneDungeons").GetComponent<WindowStoneDungeons>().HideWindow(true);
        }
    }


    /// <summary>石碑副本奖品界面</summary>
    public void OpenStoreFuBenAwardWindow(List<int> AwardState,int starnum)
    {
        // The reward window is opened once and then reused. The award states and star count are
        // reapplied on each call.
        if (StarAwardUI == null)
        {
            StarAwardUI = GameManager.GetInstance().NGUIManager.OpenWindow("WindowStoneDungeonsXingReward");
        }
        StarAwardUI.GetComponent<WindowStoneDungeonsXingReward>().InitUIData(AwardState, starnum);
    }

    /// <summary>
    /// Stone attempts cost 10 gold each. canBuyCount is RMB_count / 10, so 35 gold gives 3, while 9
    /// gives 0 and shows the not-enough-money banner. The dialog's maximum is the chapter's
    /// buy_max_count, not canBuyCount.
    /// </summary>
    public void AddCount(StoreFuBenCaveInfo thiscaveinfo, UILabel count,StoneDungeonChapInfoClass stoneChapInfo,UILabel TiaoZhanCountLabel)
    {
        // Uses the registered FuBenCtrl rather than this instance, so Sencedata is read from that
        // control.
        FuBenCtrl fubenctrl = GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl") as FuBenCtrl;
        int canBuyCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count/10 ;
        Debug.LogError("canBuyCount::" + canBuyCount);
        if (canBuyCount <= 0)
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips0MoneyNotEnough"));
        }
        else
        {
            GameObject pl = GameManager.GetInstance().NGUIManager.OpenWindow("OptionDialogWindow");
            string label = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons26");
            Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(2);
            pl.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForStoreFuBenBuying, label, fubenctrl.Sencedata.buy_max_count, 1, 1, MoneyType.GoldRoll, 10, icon);

            // On confirm, local state is updated right after the request is sent, without waiting
            // for a reply: the buy limit and gold both drop.
            pl.GetComponent<OptionDialogWindow>().OnClickSureEvent = delegate (int choosecount)
            {
                fubenctrl.Sencedata.buy_max_count -= choosecount;
                GameManager.GetInstance().FuBenManager.SendStoreFuBenAddCount(choosecount);
                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= choosecount * 10;
                // Which counter changes depends on the add button name recorded on FuBenManager.
                // "AddUseBook" updates the chapter count label; "ButtonAddUseBook" updates the
                // cave count, its label and the cave window's Count. Any other name updates no
                // count.
                switch (GameManager.GetInstance().FuBenManager.GetAddCountButtonName())
                {
                    case "AddUseBook":
                        stoneChapInfo.count+= choosecount;
                        TiaoZhanCountLabel.text = stoneChapInfo.count.ToString();
                        break;
                    case "ButtonAddUseBook":
                        thiscaveinfo.count += choosecount;
                        count.text = (thiscaveinfo.count).ToString();
                        storefubenwin.Count += choosecount;
                        break;
                }
            };
        }
    }

	public void ChallengeStoreCopy(int CaveID,StoneFuBenInfo caveCofiginfo)
	{
		ChoosePlantCtrl choosePlantCtrl = GameManager.GetInstance ().UIControlManager.GetControl ("ChoosePlantCtrl") as ChoosePlantCtrl;
		string url=GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/store/Challenge";
		Hashtable hash = new Hashtable();
		hash.Add("cid",CaveID);
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        // The cave config is handed both to ChoosePlantCtrl and to InitBattle.
        choosePlantCtrl.storefubeninfo = caveCofiginfo;
		GameManager.GetInstance().BattleManager.InitBattle(BattleType.Bijou,url,hash,null,caveCofiginfo);

		// On start, the cave window is looked up by name and hidden.
		GameManager.GetInstance().BattleManager.OnStartBattleEvent = delegate(object obj)
		{
			StoreFuBenCaveWindow storefubeBagWindow = GameObject.Find ("StoreFuBenCaveWindow").GetComponent<StoreFuBenCaveWindow> ();
			storefubeBagWindow.HideWindow (true);
		};
		GameManager.GetInstance().BattleManager.OnQuitBattleEvent = delegate(object obj)
		{
			// On quit, the cave list is requested again for the chapter saved on FuBenManager by
			// BijouFuBenTask. The battle is then cleared at once rather than after the reply.
			GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(GameManager.GetInstance().FuBenManager.GetChatperID(),null);
			GameManager.GetInstance().BattleManager.BattleClearEventHandle();
		};
	}

    /// <summary>
    /// obj is a JSON string. Type 1 parses a finish ranking and opens the rank window if needed;
    /// types 2 and 3 only refill it, so Rankwin must exist from an earlier type 1 call. Each fresh
    /// instance is replaced by the parsed model straight away, and other types do nothing.
    /// </summary>
    public void OpenWorldRankWindow(object obj,int type)
    {
        if (type == 1)
        {
            var model = LitJson.JsonMapper.ToObject<FuBenFinifhRank>(obj as string);
            if (finishdata == null)
            {
                finishdata = new FuBenFinifhRank();
            }
            this.finishdata = model;

            if (Rankwin == null)
            {
                Rankwin = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_dungeonsRankWindow>("PVZ_window_dungeonRank");
            }
            Rankwin.InitWinData(model, null, type);
        }
        else if (type == 2)
        {
            var model = LitJson.JsonMapper.ToObject<FuBenFinifhRank>(obj as string);
            if (medaldata == null)
            {
                medaldata = new FuBenFinifhRank();
            }
            this.medaldata = model;

            Rankwin.InitWinData(model, null, type);
        }
        else if (type == 3)
        {
            var model = LitJson.JsonMapper.ToObject<FuBenFirstRankInfo>(obj as string);
            if (firstdata == null)
            {
                firstdata = new FuBenFirstRankInfo();
            }
            this.firstdata = model;

            Rankwin.InitWinData(null, model, type);
        }
    }

    // 获取关卡所处的地图
    private int GetLevelBelongMap(int levelId)
    {
        // Maps a world level ID to its scene: -1..31 is scene 1, 32..59 is scene 2, 60..91 is
        // scene 3 and 92..125 is scene 4. Anything else is -1; e.g. 45 gives 2.
        if (levelId <= 31 && levelId >= -1)
        {
            return 1;
        }
        else if (levelId <= 59 && levelId >= 32)
        {
            return 2;
        }
        else if (levelId <= 91 && levelId >= 60)
        {
            return 3;
        }
        else if (levelId <= 125 && levelId >= 92)
        {
            return 4;
        }
        return -1;
    }

    // 世界副本任务
    public void FuBenWorldTask(int id, Action<GameObject> OnGetLevelObjectScuessed)
    {
        Debug.Log(id);
        GameObject taskobj = null;
        bool Isexist = false;
        int mapId = this.GetLevelBelongMap(id);
        Debug.Log("mapId  " + mapId);
        // The map is stored as the current scene before the request, because OpenWorldFuBenWindow
        // reads it to choose the map index.
        GameManager.GetInstance().FuBenManager.SetsenceID(mapId);
        if (mapId > 0)
        {
            GameManager.GetInstance().FuBenManager.SendFuBenWorldInfo(mapId, delegate (object obj)
            {
                Debug.LogError("--------------------------------");
                var fuben = obj as PVZ_DungeonMapMSG;

                // Marks the level as found when any returned cave has this ID.
                foreach (var item in fuben.caves)
                {
                    if (item.cave_id == id)
                    {
                        Isexist = true;
                    }
                }
                Debug.LogError("OpenWorldFuBenWindow=================");
                // The window is opened here even when one already exists.
                this.OpenWorldFuBenWindow(fuben);

                if (this.fubenWorldWin != null)
                {

                    // A level missing from the returned caves gives null to the callback.
                    if (!Isexist)
                    {
                        OnGetLevelObjectScuessed((GameObject)null);
                    }
                    else
                    {

                        // Cave objects are searched under mobile(mapId - 1), so level 45 in scene
                        // 2 searches mobile1.
                        taskobj = fubenWorldWin.GetWorldFuBenCaveObject(id, mapId - 1);
                        if (OnGetLevelObjectScuessed != null)
                        {
                            OnGetLevelObjectScuessed(taskobj);
                        }
                    }
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenWindowNull"));
                }
            });
        }
        else
        {
            // Out-of-range IDs show an error banner and give null without sending a request.
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenCaveTaskIDnull"));
            if (OnGetLevelObjectScuessed != null)
            {
                OnGetLevelObjectScuessed(null);
            }
        }
    }


    /// <summary>
    /// Stone levels come 12 per chapter: 0..12 is chapter 1, 13..24 is chapter 2, and so on up to
    /// 97..108 as chapter 9. Others give 0; e.g. 30 gives 3.
    /// </summary>
    private int GetBijouFuBenChatperID(int id)
    {
        if (id <= 12 && id >= 0)
        {
            return 1;
        }
        else if (id <= 24 && id >= 13)
        {
            return 2;
        }
        else if (id <= 36 && id >= 25)
        {
            return 3;
        }
        else if (id <= 48 && id >= 37)
        {
            return 4;
        }
        else if (id <= 60 && id >= 49)
        {
            return 5;
        }
        else if (id <= 72 && id >= 61)
        {
            return 6;
        }
        else if (id <= 84 && id >= 73)
        {
            return 7;
        }
        else if (id <= 96 && id >= 85)
        {
            return 8;
        }
        else if (id <= 108 && id >= 97)
        {
            return 9;
        }
        else
        {
            return 0;
        }
    }

    public void BijouFuBenTask(int id, Action<GameObject> OnGetBijouLevelObjectScuessed)
    {
        GameObject bijouobj = null;
        bool Isexist = false;
        Debug.LogError("ChatperID::" + this.GetBijouFuBenChatperID(id));
        Debug.Log(id);
        if (this.GetBijouFuBenChatperID(id) > 0)
        {
            // The chapter is saved on FuBenManager, where the stone battle quit handler reads it
            // back.
            GameManager.GetInstance().FuBenManager.SetChatperID(this.GetBijouFuBenChatperID(id));//保存章节ID
            GameManager.GetInstance().FuBenManager.SendStoreFuBenCaveInfo(this.GetBijouFuBenChatperID(id), delegate (object objdata)
            {
                var storefuben = objdata as StoreFuBenCaveInfo;
                int levelobjindex = -1;
                // Converts the level ID to its 0-based slot in the chapter. 1..12 map to 0..11,
                // multiples of 12 map to 11, and others map to id % 12 - 1; e.g. 30 gives 5 and 24
                // gives 11. Level 0 gives -1, which is treated as missing.
                if (id <= 12)
                {
                    levelobjindex = id - 1;
                }
                else if (id % 12 == 0)
                {
                    levelobjindex = 11;
                }
                else if (id % 12 != 0)
                {
                    levelobjindex = id % 12 - 1;
                }
                Debug.Log("id % 12   " + (id % 12 - 1));
                Debug.Log("levelobjindex  " + levelobjindex);
                Debug.Log("storefuben.caves.Count   " + storefuben.caves.Count);
                // A slot exists when the returned cave list is longer than it, so 6 caves cover
                // slots 0..5.
                if (storefuben.caves.Count > levelobjindex)
                {
                    Isexist = true;
                }
                this.OpenStoreFuBenCaveWindow(storefuben);

                if (this.storefubenwin != null)
                {
                    if (!Isexist || levelobjindex == -1)
                    {
                        Debug.Log("mei you kai qi ");
                        OnGetBijouLevelObjectScuessed(bijouobj);
                    }
                    else
                    {
                        bijouobj = this.storefubenwin.GetBijouFuBenTaskObject(levelobjindex);
                        if (OnGetBijouLevelObjectScuessed != null)
                        {
                            OnGetBijouLevelObjectScuessed(bijouobj);
                        }

                    }
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@BijouFuBenWindowNull"));
                }

            });
        }
        else
        {
            string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@BijouFuBenCaveTaskIDnull");

            // Out-of-range IDs give null to the callback without sending any request.
            if (OnGetBijouLevelObjectScuessed != null)
            {
                OnGetBijouLevelObjectScuessed(null);
            }
        }
    }

    /// <summary>
    /// Tests whether the renderer's bounding box intersects the camera's frustum planes. It checks
    /// bounds only, not occlusion, so a covered object inside the view still counts as visible.
    /// </summary>
    public bool IsVisibleFrom(Renderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }

}
