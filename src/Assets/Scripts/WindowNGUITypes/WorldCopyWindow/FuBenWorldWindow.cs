/*
 * Shows one world dungeon map from a PVZ_DungeonMapMSG. InitWindowData fills the score and attempt
 * labels, shows the map at the given index, enables the scene buttons the server lists as open,
 * and switches on the levels in the message. Clicks either switch scenes, by storing the scene on
 * FuBenManager and asking FuBenCtrl to reload, or open rewards, rank or the main window, or buy or
 * use attempts. shengyucount holds the remaining attempts shown in the count label and rises
 * locally after each purchase or tool use.
 */
using UnityEngine;

public class FuBenWorldWindow : NGUI_windowBase
{

    public UILabel Sencename;
    public UILabel finish;
    public UILabel count;
    public PVZ_button_mapchoose map;
    /// <summary>
    /// Score from the last message, shown in the finish label.
    /// </summary>
    public int Progressbarvalue = 0;
    public int shengyucount = 0;
    /// <summary>
    /// Holds one map root per scene index 0..3. InitWindowData expects mapindex in this range.
    /// </summary>
    public GameObject[] Maps = new GameObject[4];
    public GameObject Text;
    public GameObject Text1;



    protected override void begin()
    {
        base.begin();
    }

    /// <summary>
    /// Unity calls this when the renderer is no longer visible to any camera. Disabling the
    /// component stops its per-frame updates.
    /// </summary>
    private void OnBecameInvisible()
    {
        Debug.Log("没有");
        base.enabled = false;
    }
    private void OnBecamevisible()
    {
        Debug.Log("有");
        base.enabled = true;
    }

    /// <summary>
    /// mapindex is the scene ID minus one. Each cave ID must match a child named guanqia plus that
    /// ID under the selected map, or FindChild returns null and the call throws.
    /// </summary>
    public void InitWindowData(PVZ_DungeonMapMSG data, int mapindex)
    {
        Progressbarvalue = data.integral;
        shengyucount = data.todaycount;
        finish.text =
            GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenIntegral", Progressbarvalue.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
        count.text =
            GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenChallengeCount", data.todaycount.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);

        for (int i = 0; i < Maps.Length; i++)
        {
            if (i == mapindex)
            {
                Maps[i].SetActive(true);
                Sencename.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName"+(i+1));
            }
            else
            {
                Maps[i].SetActive(false);
            }
        }

        // open_scenes holds scene IDs as strings, e.g. "3" enables map.mapsBTs[2]. Each must parse
        // as an int within the button array.
        for (int i = 0; i < data.open_scenes.Count; i++)
        {
            int senceid = int.Parse(data.open_scenes[i]);
            map.mapsBTs[senceid - 1].gameObject.SetActive(true);
            map.mapsBTs[senceid - 1].gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        // Caves in the message are the open levels: each is bound, marked IsOpen and initialised,
        // and its "no" label is cleared.
        foreach (var item in data.caves)
        {
           GameObject obj =  Maps[mapindex].transform.FindChild("guanqia" + item.cave_id).gameObject;
            obj.GetComponent<PVZ_button_FubenGuanqia>().cave = item;
            obj.GetComponent<PVZ_button_FubenGuanqia>().IsOpen = true;
            obj.GetComponent<PVZ_button_FubenGuanqia>().InitButtonData();
          obj.transform.FindChild("no").GetComponent<UILabel>().text = string.Empty;
        }
        // Hides every child that is not open, except the one named "mao", so each other child
        // needs a PVZ_button_FubenGuanqia. IsOpen is not reset here, so a level opened by an
        // earlier message stays visible.
        for (int i = 0; i < Maps[mapindex].transform.childCount; i++)
        {
            if (!Maps[mapindex].transform.GetChild(i).GetComponent<PVZ_button_FubenGuanqia>().IsOpen&& Maps[mapindex].transform.GetChild(i).name!="mao")
            {
                Maps[mapindex].transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The map buttons are not in scene order: map0 is scene 1, map1 is scene 3, map2 is scene 4
    /// and map3 is scene 2. Clicking the scene already shown returns with no sound and no request.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "backButton")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            var control = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
            control.OpenWindow();
            GameManager.GetInstance().UIControlManager.GetControl("FuBenCtrl").CloseWindow();
        }
        else if (gameObjName == "map0")
        {
            if (GameManager.GetInstance().FuBenManager.GetsenceID() == 1)
            {
                return;
            }
            GetSenceWorldInfo(1);
        }
        else if (gameObjName == "map1")
        {
            if (GameManager.GetInstance().FuBenManager.GetsenceID() == 3)
            {
                return;
            }
            GetSenceWorldInfo(3);
        }
        else if (gameObjName == "map2")
        {
            if (GameManager.GetInstance().FuBenManager.GetsenceID() == 4)
            {
                return;
            }
            GetSenceWorldInfo(4);
        }
        else if (gameObjName == "map3")
        {
            if (GameManager.GetInstance().FuBenManager.GetsenceID() == 2)
            {
                return;
            }
            GetSenceWorldInfo(2);
        }
        else if (gameObjName == "jiangli")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // Reward-state and rank requests both use the scene stored on FuBenManager.
            GameManager.GetInstance().FuBenManager.SendGetAwardState(GameManager.GetInstance().FuBenManager.GetsenceID());
        }
        else if (gameObjName == "add_mun")
        {
            AddFuBenChallengeCount();
        }
        else if (gameObjName == "buttonRank")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            GameManager.GetInstance().FuBenManager.SendWorldRank(1, GameManager.GetInstance().FuBenManager.GetsenceID());
        }
    }

    /// <summary>
    /// When the warehouse holds tool 612, up to its amount can be used at no gold cost. Otherwise
    /// attempts can be bought at 10 gold each, capped at RMB_count / 10, so 25 gold allows 2.
    /// </summary>
    private void AddFuBenChallengeCount()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        MyToolInfo tool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(612);
        ToolInfo tol = GameManager.GetInstance().ToolManager.GetToolInfoByID(612);
        Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(612);

        if (tool == null || tool.ToolAmount == 0)
        {
            Debug.LogError("GameManager.GetInstance().PlayerManager.playerInfo.RMB_count::" + GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
            int canBuyCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 10;
            Debug.LogError("canBuyCount::" + canBuyCount);
            if (canBuyCount <= 0)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_low");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips0MoneyNotEnough"));
            }
            else
            {
                GameObject pl = GameManager.GetInstance().NGUIManager.OpenWindow("OptionDialogWindow");

                pl.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, tol.ToolName, canBuyCount, 1, 1, MoneyType.GoldRoll, 10, icon);

                pl.GetComponent<OptionDialogWindow>().OnClickSureEvent = delegate (int choosecount)
                {
                    // Gold and the shown count change only in the success callback of
                    // BuyChallengeTimes.
                    GameManager.GetInstance().PlayerManager.BuyChallengeTimes(ChallengeTimesType.WorldCopy, choosecount, delegate (object obj)
                    {
                        GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= choosecount * 10;
                        shengyucount += choosecount;
                        count.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenChallengeCount", shengyucount.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
                    }, null);
                };
            }
        }
        else
        {
            GameObject pl = GameManager.GetInstance().NGUIManager.OpenWindow("OptionDialogWindow");
            pl.GetComponent<OptionDialogWindow>().InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing, tol.ToolName, tool.ToolAmount, 1, 1, MoneyType.GoldRoll, 0, icon);

            pl.GetComponent<OptionDialogWindow>().OnClickSureEvent = delegate (int choosecount)
            {
                // After the use succeeds, the tools are removed locally and the count rises by the
                // same amount.
                GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(612, choosecount, null, delegate (object obj)
                {
                    GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(612, choosecount);
                    shengyucount += choosecount;
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons24", choosecount.ToString(), choosecount.ToString(), string.Empty, string.Empty, string.Empty));
                    count.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenChallengeCount", shengyucount.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
                });
            };
        }

    }

    /// <summary>
    /// The scene is stored on FuBenManager, which the reward and rank buttons and
    /// FuBenCtrl.OpenWorldFuBenWindow read. It is also passed to OpenWorldCopyWindow, which keeps
    /// it as its current scene.
    /// </summary>
    private void GetSenceWorldInfo(int senceid)
    {
        Debug.LogError("mapmapmap!!!!!!!!!!!!!!!!");
        GameManager.GetInstance().FuBenManager.SetsenceID(senceid);
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FuBenCtrl fubencrl = GameManager.GetInstance().UIControlManager.GetControl<FuBenCtrl>() as FuBenCtrl;
        fubencrl.OpenWorldCopyWindow(senceid, null);
    }

    /// <summary>
    /// Finds a level at root/view/mobile plus mobileid, then guanqia plus id. mobileid is the scene
    /// ID minus one, as FuBenCtrl.FuBenWorldTask passes it.
    /// </summary>
    public GameObject GetWorldFuBenCaveObject(int id, int mobileid)
    {
        Debug.LogError("mobileid::::" + mobileid + "   id::::" + id);
        GameObject temp = this.gameObject.transform.FindChild("root")
            .FindChild("view").FindChild("mobile" + mobileid)
            .transform.FindChild("guanqia" + id).gameObject;
        if (temp == null)
        {
            GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenCaveTaskNotOpen");
            return null;
        }
        else
        {
            return temp;
        }
    }
}
