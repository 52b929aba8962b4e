/*
 * Runs a scripted tutorial for new players as an overlay window over the real game screens. On
 * init, if the guide control is not already open and the player's is_new flag is 1, it swaps in
 * canned player and warehouse data, keeping the real identity fields. It then builds fake server
 * replies by putting the player id and name into text templates. Each click calls Refresh, which
 * switches on the controller's current guide step. Refresh moves the highlight frame (whole), the
 * ring (mask) and the hint labels onto the next button to press, and registers canned replies with
 * NetWorkManager.AddNetMessageStopEvent under message ids so the real windows get scripted data.
 * The last step clears the new-player flag through the server, patches player and warehouse data,
 * opens the task window and destroys this window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class NewPlayerGuideWindow : NGUI_windowBase
{
    /// <summary>
    /// Set in init from the GardenAllData template, with %1 as the player id and %2 as the quoted
    /// player name. Refresh registers it as the reply for message 300 at MainWinClickG, and
    /// GardenWinW1 removes it.
    /// </summary>
    [HideInInspector]
    public string GardenAllDataStr;
    [HideInInspector]
    public string BattleReportStr;
    /// <summary>
    /// Built from the sunflower template with the arguments the other way round from
    /// GardenAllDataStr: %1 is the quoted name and %2 the id. It is the reply for message 303 at
    /// GardenWinPot_1.
    /// </summary>
    [HideInInspector]
    public string GardenAddOrgStr1;
    /// <summary>
    /// Same argument order as GardenAddOrgStr1. At GardenWinPot_2 it replaces GardenAddOrgStr1 as
    /// the reply for message 303.
    /// </summary>
    [HideInInspector]
    public string GardenAddOrgStr2;
    [HideInInspector]
    public string GardenWaterOrgStr;

    [HideInInspector]
    public string GardenCallBackOrgStr;
    [HideInInspector]
    public string StrengthCostStr;
    [HideInInspector]
    public string StrengthOneKeyStr;
    /// <summary>
    /// Reply for NetType.First_Page from MainWinHunting_1 until BattleFighting swaps in
    /// FriendCaveStr_2. Only %1 (the id) is filled; any %2 becomes empty.
    /// </summary>
    [HideInInspector]
    public string FriendCaveStr_1;
    [HideInInspector]
    public string FriendCaveBattleReport;
    [HideInInspector]
    public string OrgInfoStr;
    [HideInInspector]
    public string BattleRewardStr;
    /// <summary>
    /// Replaces FriendCaveStr_1 as the First_Page reply at BattleFighting. It stays registered
    /// until MainWinW6 removes all intercepts.
    /// </summary>
    [HideInInspector]
    public string FriendCaveStr_2;
    /// <summary>
    /// JSON that PlayerInfoHandle deserializes into the live PlayerInfo. Its identity fields are
    /// then overwritten with the saved real ones.
    /// </summary>
    public TextAsset playInfoText;
    /// <summary>
    /// Parsed straight into WareHouseManager during init, so the guide's garden and evolve screens
    /// show canned organisms.
    /// </summary>
    public TextAsset wareHouseInfoText;
    /// <summary>
    /// Used twice at MainWinInBattle: as the reply for message 1000 and as the report passed to
    /// StartBattleDirect.
    /// </summary>
    public TextAsset battleFailReport;
    public TextAsset battleFailOrgInfo;
    /// <summary>
    /// The templates in this group go through MyHandleString in init; the others (water, recycle,
    /// evolve, battle) are served as raw text.
    /// </summary>
    public TextAsset GardenAllData;
    public TextAsset GardenAddOrgSunFlowerText;
    public TextAsset GardenAddOrgMashroomText;
    public TextAsset GardenWaterOrg;
    /// <summary>
    /// Served unchanged as the reply for message 304 at GardenWinRecycle_1.
    /// </summary>
    public TextAsset GardenRecycleText;
    public TextAsset StrCost;
    public TextAsset StrOrgInfo;
    /// <summary>
    /// Hunting template, filled by InCaveInfo into FriendCaveStr_1.
    /// </summary>
    public TextAsset CaveInfoIndex_In;
    /// <summary>
    /// Registered for message 1000 at ConfigurTeam_BatterStart, together with BattleOrgInfo (584)
    /// and BattleReward (1001).
    /// </summary>
    public TextAsset BattleReport_2;
    public TextAsset BattleOrgInfo;
    public TextAsset BattleReward;
    /// <summary>
    /// Filled by OutCaveInfo into FriendCaveStr_2.
    /// </summary>
    public TextAsset CaveInfoIndex_Back;
    
    

    /// <summary>
    /// Ring highlight. SetRingPosition reparents it under PointRoot and places it around whichever
    /// transform whole currently marks.
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// Real player's identity, captured before playInfoText replaces the player info. It stays null
    /// until PlayerInfoHandle runs, so init must call that before the template builders that read
    /// it.
    /// </summary>
    SomePlayerInfo tempPlayer = null;
    // Dukes setting
    public UISprite leftSprire;
    /// <summary>
    /// Left speech-panel label. A TypewriterEffect component is added or removed on it by the name
    /// in scriptName, and IsTypeWriter(1) checks whether one is attached.
    /// </summary>
    public UILabel typeWriterWords;
    /// <summary>
    /// Right speech-panel label, driven by DukeStepHandle and checked by IsTypeWriter(2).
    /// </summary>
    public UILabel dukeWords;
    public GameObject leftWords;
    public GameObject rightWords;

    /// <summary>
    /// Blocking layer whose BoxCollider EnabelMaskCollider toggles during slide animations. It is
    /// also the parent that SetArrowPostion and SetWholePosition move objects under.
    /// </summary>
    public GameObject maskMode;
    /// <summary>
    /// Parent of the ring mask. EnabelPointRoot(1)/(2) shows or hides it, and several steps push it
    /// to z -13000 along with whole.
    /// </summary>
    public Transform PointRoot;
    public GameObject textRoot;
    public UILabel textLabel;
    public UISlicedSprite textBack;
    // Original settiing
    public GameObject whole;
    public GameObject point;
    /// <summary>
    /// Award panel that CreateAward shows on its first pass and hides once the chip has flown to
    /// the warehouse.
    /// </summary>
    public GameObject newPlayerBox;
    public GameObject chipTex;
    public GameObject guangYun;

    [HideInInspector]
    public  MainWindow mainWindow;
    /// <summary>
    /// Invoked once from Start, after base.Start, if anything has subscribed.
    /// </summary>
    public Action OnOpenNewPlayerWinComplete;
    //引导控制器
    private NewPlayerControl newPlayerCtrl;
   
    //新手引导需要用到的花园按钮们
    private List<NGUI_buttonBase> gardenButtons;

    //新手引导需要用到的组织按钮们
    private List<GameObject> orgButtons;
    //新手引导需要用到的主窗口的花园按钮
    private NGUI_buttonBase mainWindowButton;
    //为了实现点放花盆的选择紫爱花时的箭头复制体
    private Transform copyObject;
    // my position
    Vector3 mytaskPos;
    //战斗窗口的植物按钮们
    private List<NGUI_buttonBase> ChoosePlantButtons;
    //  脚本名
    private  string scriptName = "TypewriterEffect";
    protected override void init()
    {
        // base.init runs first so the window base is set up before the guide data is built.
        base.init();
        if (newPlayerCtrl == null)
        {
            // Fetched lazily. Refresh repeats the same lookup because either method may run first.
            newPlayerCtrl = (GameManager.GetInstance().UIControlManager.GetControl<NewPlayerControl>() as NewPlayerControl);
        }
        // Data is replaced only when the guide control is not already open and the server marks
        // the player as new (is_new == 1). OnLoadingSuccess and the skip button set is_new to 0,
        // so a later init does nothing.
        if (!newPlayerCtrl.isOpen && GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
        {
            // Must come first: it fills tempPlayer, which the five template builders below read.
            PlayerInfoHandle();
            GameManager.GetInstance().WareHouseManager.PraseDataString(wareHouseInfoText.text);
            GetGardenAllData();
            SunFlowerPlanced();
            MashRoomPlaced();
            InCaveInfo();
            OutCaveInfo();
        }
    }
    protected override void Start()
    {
        base.Start();
        // Lets the opener run its own setup once the window has started.
        if (OnOpenNewPlayerWinComplete != null)
        {
            OnOpenNewPlayerWinComplete();
        }
    }
    //花园的整个信息
    public void GetGardenAllData()
    {
        // For example, with player_ID 42 and name Ann, every %1 becomes 42 and every %2 becomes
        // "Ann" including the double quotes.
        GardenAllDataStr = MyHandleString(GardenAllData.text, tempPlayer.player_ID.ToString(), "\"" + tempPlayer.name + "\"");
    }
    //在花盆1种植向日之心
    public void SunFlowerPlanced()
    {
        // With the same player, %1 becomes "Ann" with quotes and %2 becomes 42, the reverse of
        // GetGardenAllData.
        GardenAddOrgStr1 = MyHandleString(GardenAddOrgSunFlowerText.text, "\"" + tempPlayer.name + "\"", tempPlayer.player_ID.ToString());
    }

    //在花盆2种植紫爱花
    public void MashRoomPlaced()
    {
        GardenAddOrgStr2 = MyHandleString(GardenAddOrgMashroomText.text, "\"" + tempPlayer.name + "\"", tempPlayer.player_ID.ToString());
        
    }

    //狩猎进去的协议
    public void InCaveInfo()
    {

        // string.Empty as the second value removes any %2 placeholder from the result.
        FriendCaveStr_1 = MyHandleString(CaveInfoIndex_In.text, tempPlayer.player_ID.ToString(), string.Empty);
    }
    //狩猎出来的协议
    public void OutCaveInfo()
    {
        FriendCaveStr_2 = MyHandleString(CaveInfoIndex_Back.text, tempPlayer.player_ID.ToString(), string.Empty);
    }
    //对玩家信息的处理
    private void PlayerInfoHandle()
    {
        // The order matters: snapshot the real identity, overwrite the whole PlayerInfo with
        // canned JSON, then write the identity back. Skipping the save would leave tempPlayer null
        // for RecoverPlayerInfo.
        SavePlayerInfo();
        GameManager.GetInstance().PlayerManager.playerInfo = LitJson.JsonMapper.ToObject<PlayerDataClass.PlayerInfo>(playInfoText.text);
        RecoverPlayerInfo();
    }
    private void SavePlayerInfo()
    {
       
        //将以前的玩家ID,玩家名，玩家banner头像，玩家邀请码进行保存处理
        PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
          // Only the first snapshot is kept, so if this runs again it does not capture the canned
          // player info as the "real" one.
          if (tempPlayer == null)
          {
              tempPlayer = new SomePlayerInfo(playerInfo);
          }
    }
    private void RecoverPlayerInfo()
    {
        //讲引导前的玩家ID,玩家名，玩家banner头像，玩家邀请码进行恢复
        PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
        // Only these six fields return to their real values. Gold, counts and everything else stay
        // as the canned JSON set them.
        playerInfo.player_ID = tempPlayer.player_ID;
        playerInfo.name = tempPlayer.name;
        playerInfo.banner = tempPlayer.banner;
        playerInfo.head_id = tempPlayer.head_Id;
        playerInfo.invite_code = tempPlayer.invite_code;
        playerInfo.server_name = tempPlayer.server_name;                                                                                                             
    }
    /// <summary>
    /// Replaces every %1 with value_1, then every %2 with value_2. Null or empty input gives an
    /// empty string. Because %1 is replaced first, a %2 inside value_1 would itself be replaced by
    /// value_2. Example: "id=%1,n=%2" with "7" and "\"Ann\"" gives id=7,n="Ann".
    /// </summary>
    private string MyHandleString(string testStr, string value_1, string value_2) {
        if (string.IsNullOrEmpty(testStr))
        {
            return string.Empty;
        }
        string retstring = testStr;
        if (!string.IsNullOrEmpty(retstring))
        {
            if (retstring.IndexOf("%1") > -1)
            {
                retstring = retstring.Replace("%1", value_1);
            }
            if (retstring.IndexOf("%2") > -1)
            {
                retstring = retstring.Replace("%2", value_2);
            }
            return retstring;
        }
        return retstring.Replace("\\n", "\n");
    }
    private string HandleString(string key,string value,string testStr)
    {
        string returnStr = string.Empty;
        int fromPlace = testStr.IndexOf(key) - 1;
        int length = CalculateStringLenth(key)+3;


        string str0 = testStr.Substring(0, fromPlace+length+1);

        returnStr += str0;
        returnStr = returnStr + value + ",";
        string str2 = testStr.Substring(fromPlace+length+testStr.Substring(fromPlace+length).IndexOf(",")+1);
        returnStr += str2;
        return returnStr;
    }
    private string HandleString_2(string[] key, string[] value, string testStr)
    {
        string returnStr = string.Empty;
        string retstring = string.Empty;
        // key[0] --- name value[0]------玩家名字

        int fromPlace = 0;
        int nextPlace = testStr.IndexOf(key[0]) - 1;
        int length1 = CalculateStringLenth(key[0]) + 3;
        string str0 = testStr.Substring(fromPlace, nextPlace + length1 + 1);
        returnStr += str0;
        returnStr = returnStr + value[0] + ",";
        string str2 = testStr.Substring(nextPlace + length1 + testStr.Substring(nextPlace + length1).IndexOf(",") + 1);
        returnStr += str2;

        // key[1]  ---player_id  value[1]-----玩家id 
        int fromPlace1 = 0;
        int nextPlace1 = returnStr.IndexOf(key[1]) - 1;
        int length2 = CalculateStringLenth(key[1]) + 3;
        string str1 = returnStr.Substring(fromPlace1, nextPlace1 + length2 + 1);
        retstring += str1;
        retstring = retstring + value[1] + ",";
        string str3 = returnStr.Substring(nextPlace1 + length2 + returnStr.Substring(nextPlace1 + length2).IndexOf(",") + 1);
        retstring += str3;
        return retstring;
    }
    //计算字符串的长度
    private int CalculateStringLenth(string str)
    {
        return str.Length;
    }

    /// <summary>
    /// Copies the caller's list so later changes to it don't reach the guide. Unlike the two
    /// setters below, a null argument is not guarded and makes the foreach throw. GardenChooseOrg1
    /// reads index 0.
    /// </summary>
    public void SetGardenOrgButtons(List<GameObject> orgObject) {
        orgButtons = new List<GameObject>();
        foreach (GameObject obj in orgObject)
        {
            orgButtons.Add(obj);
        }
    }
    public void SetGardenButtons(List<NGUI_buttonBase> gardenButtons)
    {
        // A null argument leaves an empty list. MoveToPot and GardenWinWater then index into it
        // (elements 0 and 1), so the garden window must supply the buttons before those steps.
        this.gardenButtons= new List<NGUI_buttonBase>();
        if (gardenButtons != null)
        {
            foreach (NGUI_buttonBase button in gardenButtons)
            {

                this.gardenButtons.Add(button);
            }
        }
    }
    public void SetChoosePlantButtons(List<NGUI_buttonBase> choosePlantButtons) {
        // Same copy rule as SetGardenButtons. A null argument gives an empty list.
        ChoosePlantButtons = new List<NGUI_buttonBase>();
        if (choosePlantButtons!=null)
        {
            foreach (NGUI_buttonBase button in choosePlantButtons)
            {
                ChoosePlantButtons.Add(button);
            }
        }
    }
    public void SetMainWindowButton(NGUI_buttonBase mainWinButton)
    {
        // Stored only. Refresh does not read mainWindowButton.
        mainWindowButton = mainWinButton;
    }
    //刷新引导界面
    public void Refresh()
    {
       
        // Refresh is called by OnClick, by the step coroutines after they move to a new step, and
        // by the battle-quit callback. It handles exactly one step per call.
        if (newPlayerCtrl == null)
        {
            newPlayerCtrl = (GameManager.GetInstance().UIControlManager.GetControl<NewPlayerControl>() as NewPlayerControl);
        }
        Debug.LogError("current  step::" + newPlayerCtrl.guideStep.stepNo.ToString());
        // Dialogue steps take several calls: the first (isBegin false) sets the scene, later calls
        // either finish the typewriter text or move on. Action steps place the highlight on a real
        // button, and the step advances when that button's own code moves the controller.
        switch (newPlayerCtrl.guideStep.stepNo)
        {
            case NewPlayerStep.MainWinW1:
                // First pass for the opening dialogue. It is handled inline, not through
                // StepHandle, and slides the panel over one second instead of half a second.
                if (!newPlayerCtrl.guideStep.isBegin)
                {
					newPlayerCtrl.guideStep.isBegin = true;
                    switchMode(2);
        			ActiveBgCollider(1);
                    EnabelSelfCollider(true);
                    // Slides the left panel from its off-screen parking x of -1000 to the
                    // on-screen x of -110.
                    iTween.MoveTo(leftWords, iTween.Hash("position", new Vector3(-110f, -7.5f, 0), "time", 1f,"easeType",iTween.EaseType.easeInOutCirc, "islocal", true));
                    new WaitForSeconds(1f);
                    // 添加TypeWriter的剧本脚本
                    if(typeWriterWords){
                 
                        // Adding the component starts the typing. IsTypeWriter(1) reports it until
                        // the next click removes it.
                        typeWriterWords.gameObject.AddComponent(scriptName);
                    }
                    
                }
                else
                {
                    // Clicking while the typewriter is still attached removes it and shows the
                    // full line at once. The step does not advance on this click.
                    if (IsTypeWriter(1)){
                        if(typeWriterWords){
                            Destroy(typeWriterWords.GetComponent(scriptName));
                            typeWriterWords.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin01");
                            newPlayerCtrl.guideStep.isEnd = true;
                            
                        }
                        return;
                    }
                    
                    // Move to MainWinW2 before the recursive Refresh so that call handles the new
                    // step.
                    MoveToStep(NewPlayerStep.MainWinW2);
                    iTween.MoveTo(leftWords, iTween.Hash("position",new Vector3(-1000f,-7.5f,0), "time", 1f, "islocal", true));
                    new WaitForSeconds(1f);
                   
                    Refresh();

                }

                break;
            case NewPlayerStep.MainWinW2:
                if(!newPlayerCtrl.guideStep.isBegin){
					 // Parks the panel off-screen at -1000 so StepHandle can slide it back in with
					 // the new speaker sprite.
					 leftWords.transform.localPosition = new Vector3(-1000f,-7.5f,0);
                     ChangeSprite(2);               
                }
                // StepHandle chooses intro, finish-text or advance based on the flags of the
                // current GuideStep.
                StartCoroutine(StepHandle("newPlayerGuideWin02",NewPlayerStep.MainWinInBattle));
                break;
            case NewPlayerStep.MainWinInBattle://界面主页点击战斗按钮
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    //不显示主窗口的遮罩
                    switchMode(3);

                    newPlayerCtrl.guideStep.isBegin = true;
                    //模拟网络数据并触发
                    GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(1000, battleFailReport.text);
                    GameManager.GetInstance().BattleManager.StartBattleDirect(BattleType.Myhunt,battleFailReport.text);
                    // Runs when the scripted battle is quit: reopen the main window, run the
                    // battle clear handler if one is set, and show every overlay part (mode 5).
                    // Then advance to MainWinW3, reactivate this window if the battle hid it, and
                    // continue.
                    GameManager.GetInstance().BattleManager.OnQuitBattleEvent = new Action<object>(
                        (object obj)=>{
                            (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl).OpenWindow();
                            if (GameManager.GetInstance().BattleManager.BattleClearEventHandle != null)
                            {
                                GameManager.GetInstance().BattleManager.BattleClearEventHandle();
                            }
                            switchMode(5);
                            MoveToStep(NewPlayerStep.MainWinW3);
                            if(!gameObject.activeInHierarchy){
                                gameObject.SetActive(true);
                            }
                            Refresh();
                        }
                        );
                }
                break;
            case NewPlayerStep.MainWinW3:
                // The battle intercept for message 1000 is dropped here, on every Refresh while
                // the step is MainWinW3.
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(1000);
                if(!newPlayerCtrl.guideStep.isBegin){
                    switchMode(1);
                }
                // This step speaks through the right-hand panel.
                StartCoroutine(DukeStepHandle("newPlayerGuideWin03",NewPlayerStep.MainWinW4));

                break;
            case NewPlayerStep.MainWinW4:
                if(!newPlayerCtrl.guideStep.isBegin){
                    // Back to the left panel, with the "Cat" sprite for this line.
                    switchMode(2);
                    ChangeSprite(1);
                }
                StartCoroutine(StepHandle("newPlayerGuideWin04",NewPlayerStep.MainWinChip));
                break;
            case NewPlayerStep.MainWinChip://碎片掉落的界面
                // Two calls: the first grows the chip, the second flies it to the warehouse and
                // moves on to MainWinW5.
                StartCoroutine(CreateAward());
                break;
            case NewPlayerStep.MainWinW5:
                
                StartCoroutine(StepHandle("newPlayerGuideWin05",NewPlayerStep.MainWinClickG));
                break;
            case NewPlayerStep.MainWinClickG:
                // Hides the ring while ClickGarden slides the main screen. ClickGarden shows it
                // again after one second.
                mask.SetActive(false);
                StartCoroutine(ClickGarden());
                // Canned garden data for message 300 must be in place before the player taps the
                // garden. GardenWinW1 removes it.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(300, GardenAllDataStr);


                break;
            case NewPlayerStep.GardenWinW1:
             
                // Hides the ring from the previous step while the dialogue runs.
                PointRoot.gameObject.SetActive(false);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    switchMode(2);
                    ActiveBgCollider(1);
                }
               
                StartCoroutine(StepHandle("newPlayerGuideWin06",NewPlayerStep.GardenWinPot));
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(300);
                break;

            case NewPlayerStep.GardenWinPot://移动到花盆的界面
                // The window's own collider is turned off so clicks reach the garden's pot button
                // under the highlight.
                EnabelSelfCollider(false);
                MoveToPot();
                break;
            case NewPlayerStep.GardenOpenPot://打开花盆
                Debug.LogError("Destroy copyObject");
                // Moves to the next enum value, so it depends on GardenWinPot_1 following
                // GardenOpenPot in NewPlayerStep.
                MoveNext();
                break;
            case NewPlayerStep.GardenWinPot_1://添加向日之心
                // Reply for planting into the first pot. It must be registered before the player
                // taps the organism.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(303, GardenAddOrgStr1);
                GardenChooseOrg1();
                break;
            case NewPlayerStep.GardenWinPot_2://添加紫爱花
                Debug.LogError("GardenWinPot_2");
                // Only one reply per message id is kept in this flow, so the first reply for 303
                // is removed before the second planting reply is added.
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(303);
                
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(303, GardenAddOrgStr2);
                GardenChooseOrg2();
                break;
            case NewPlayerStep.GardenWinPot_3://退出仓库界面
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(303);
                GardenChooseOrgExit();
                break;
            case NewPlayerStep.GardenWinWater://点击浇水
                PointRoot.gameObject.SetActive(false);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    // Reads gardenButtons[1], so the garden window must have supplied at least two
                    // buttons by now.
                    Debug.LogError("---------------GardenWinWater "+gardenButtons[1].name);
                    point.SetActive(false);
                    switchMode(2);
                    ActiveBgCollider(1);
                    // Mode 2 stops the pointer's iTween and hides it, if it is shown.
                    ActivePoint(2);
                    Debug.LogError("ponit:::"+point.activeSelf);
                }
                StartCoroutine(StepHandle("newPlayerGuideWin07",NewPlayerStep.GardenWinWater_1));
                    
                break;
            case NewPlayerStep.GardenWinWater_1://响应浇水
                PointRoot.gameObject.SetActive(false);
                switchMode(4);
                GardenWater();
                Debug.LogError("GardenWinWater_1-------------"+point.activeSelf);
                // Watering reply served as raw text, with no player substitution.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(301, GardenWaterOrg.text);

                break;
            case NewPlayerStep.GardenWinRecycle://点击回收
                PointRoot.gameObject.SetActive(false);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    switchMode(2);
                    ActiveBgCollider(1);
                    // Destroys the arrow copy that SetArrowPostion made at GardenWinPot, so it no
                    // longer shows in the garden.
                    if(copyObject!=null)
                        Destroy(copyObject.gameObject);
                    
                }
                StartCoroutine(StepHandle("newPlayerGuideWin08",NewPlayerStep.GardenWinRecycle_1));
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(301);
                break;
            case NewPlayerStep.GardenWinRecycle_1://响应回收
                EnabelPointRoot(2);
                switchMode(4);

                GardenRecycle();
                // Recycle reply, removed again at GardenWinExit.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(304, GardenRecycleText.text);
                break;
            case NewPlayerStep.GardenWinExit://点击花园退出
                EnabelPointRoot(2);
                GardenWinExit();
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(304);
                break;
            case NewPlayerStep.MainWinClickS://点击融合按钮
                EnabelPointRoot(2);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    switchMode(2);
                    ActiveBgCollider(1);
                    if(copyObject!=null)
                        Destroy(copyObject.gameObject);

                    // The garden buttons are dropped once the garden part is done. MoveToPot and
                    // GardenWinWater read this list, so they cannot run again after this point.
                    gardenButtons=null;

                }
                StartCoroutine(StepHandle("newPlayerGuideWin09",NewPlayerStep.MainWinClickS_1));
                break;

            case NewPlayerStep.MainWinClickS_1://退出花园之后再融合按钮处显示提示
                EnabelPointRoot(1);
               
                if(mainWindow == null){
                    Debug.LogError("mainWindow is null");
                    // Falls back to the main window control's window when no main window was
                    // handed in.
                    mainWindow=(GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl).mainwin;
                }
                if(mainWindow.intensify == null)
                {
                    Debug.LogError("mainWindow.intensify is null");
                }
                Debug.LogError("mainWindow.intensify localPosition:::" + mainWindow.intensify.localPosition);
                // Converts the evolve button's local position into whole's parent space. Only x
                // and y are used; z is forced to 0.
                Vector3 worldPos = CopyTargetPosToWhole(mainWindow.intensify, whole.transform);
                // Saved for MainWinW6, which returns the highlight to the task button without
                // recomputing it.
                mytaskPos = CopyTargetPosToWhole(mainWindow.task, whole.transform);
                Debug.LogError("+++++++++mytaskPos::::"+mytaskPos);
                whole.transform.localPosition = new Vector3(worldPos.x, worldPos.y, 0);
                // Squashes the frame vertically to 0.55 to fit the evolve button. The ring is
                // raised 5 units to match.
                SetWholeScale(new Vector3(1,0.55f,1));
                SetRingPosition(whole.transform, new Vector3(0, 5, 0), new Vector3(1.5f, 1.5f, 0));

                break;
            case NewPlayerStep.StrWinChooseOrg://点击选择融合生物
                EnabelPointRoot(2);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    switchMode(4);
                    if (copyObject != null)
                        Destroy(copyObject.gameObject);
                }
                // StrenWinChooseOrg places the highlight 0.35 s later through WaitTime, so the
                // evolve window can open first.
                StrenWinChooseOrg();
                break;
            case NewPlayerStep.StrWinOneEvolve://点击一键进化
                EnabelPointRoot(2);
                OneEvolve();
                // Reply for message 577 (the evolve cost), replaced by the 580 reply at the next
                // step.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(577,StrCost.text);
                break;
            case NewPlayerStep.StrWinEvolveCostMoney://点击花费金币进化
                EnabelPointRoot(2);
                OneEvolveCostMoney();
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(577);
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(580, StrOrgInfo.text);
                break;
            case NewPlayerStep.StrWinEvoSureBtn://点击确定按钮
                EnabelPointRoot(2);
                EvolveSuccess();
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(580);
                break;
            case NewPlayerStep.StrWinExit://点击融合退出
                EnabelPointRoot(2);
                StrWinExit();
                break;
            case NewPlayerStep.MainWinHunting://点击狩猎按钮
                EnabelPointRoot(2);
                if (!newPlayerCtrl.guideStep.isBegin)
                {
                    switchMode(2);
                    ActiveBgCollider(1);
                    ActiveLabel(2);
                }
                StartCoroutine(StepHandle("newPlayerGuideWin13", NewPlayerStep.MainWinHunting_1)); 
                break;
            case NewPlayerStep.MainWinHunting_1:
                EnabelPointRoot(2);
                ClickHunting();
                // Reply for NetType.First_Page while the hunting screens load. BattleFighting
                // swaps it for the return reply.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(NetType.First_Page,FriendCaveStr_1);

                break;
            case NewPlayerStep.FriendHuntingChoose:
                EnabelPointRoot(2);
                ClickFriendHunting();
                
                break;
            // Uses fixed coordinates from ClickCave, not a looked-up button.
            case NewPlayerStep.FriendHunWinClickCave://复制好友狩猎场 复制引导步骤中的FriendHuntingChoose
                ClickCave();
                break;
            case NewPlayerStep.ConfigurTeam_1:
                BattleChooseOrg1();
                break;
            case NewPlayerStep.ConfigurTeam_2:
                BattleChooseOrg2();
                break;
            case NewPlayerStep.ConfigurTeam_BatterStart:
                // The battle report, org info and reward replies must all be registered before the
                // player presses start, because the battle asks for them right away.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(1000, BattleReport_2.text);
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(584, BattleOrgInfo.text);
                
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(1001, BattleReward.text);//添加结局
                BattleStart();
                break;
            case NewPlayerStep.BattleFighting:
                EnabelPointRoot(2);
                BattleWinSure();

               
                GameManager.GetInstance().NetWorkManager.RemoveMessageStopEvent(NetType.First_Page);
                // Removing before adding keeps one First_Page reply, now the one for coming back
                // from the hunt.
                GameManager.GetInstance().NetWorkManager.AddNetMessageStopEvent(NetType.First_Page, FriendCaveStr_2);
                break;
            case NewPlayerStep.FriendHuntingExit:
                Debug.LogError("狩猎场退出");
                FriendHuntingExit();
                break;
            case NewPlayerStep.MainWinW6:
                if (mainWindow == null)
                {
                    Debug.LogError("mainWindow is null");
                    mainWindow = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl).mainwin;
                }
                 
                // Reuses the task-button position saved at MainWinClickS_1. If that step never ran
                // in this session, mytaskPos is still the zero vector.
                whole.transform.localPosition = new Vector3(mytaskPos.x, mytaskPos.y, 0);
                SetWholeScale(Vector3.one);
                SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));
                switchMode(2);
                StartCoroutine(StepHandle("newPlayerGuideWin16", NewPlayerStep.SettlementReward)); 
                //清除激活的网络拦截事件
                GameManager.GetInstance().NetWorkManager.RemoveAllMessStopEvent();
                Debug.LogError("移出了所有的网络拦截事件");
                break;
            case NewPlayerStep.SettlementReward://结算
                PointRoot.gameObject.SetActive(false);
                Debug.LogError("新手引导结算");
                // Only asks the server. The window stays until OnLoadingSuccess runs.
                SettleReward();
                break;
        }
    }

    //文字蒙皮动画
   private  IEnumerator StepHandle(string words,NewPlayerStep myStep){
       // First call: mark the step begun, block input while the left panel slides in over 0.5 s,
       // then set the line text and start the typewriter. The window collider stays on so the next
       // tap comes back to Refresh.
       if (!newPlayerCtrl.guideStep.isBegin)
        {
            newPlayerCtrl.guideStep.isBegin = true;
            EnabelSelfCollider(true);
            EnabelMaskCollider(true);
            // Same target as the opening step (x -110), but over half the time.
            iTween.MoveTo(leftWords, iTween.Hash("position", new Vector3(-110f, -7.5f, 0), "time", 0.5f, "easeType", iTween.EaseType.easeInOutCirc, "islocal", true));
            yield return new WaitForSeconds(0.5f);
            // The mask collider blocks only during the slide, so a quick second tap cannot start
            // another step mid-animation.
            EnabelMaskCollider(false);
            if (typeWriterWords)
            {
                // Language keys are the words argument with @ in front, for example
                // "newPlayerGuideWin02" becomes "@newPlayerGuideWin02".
                typeWriterWords.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@"+words);
                typeWriterWords.gameObject.AddComponent(scriptName);
            }
            
            yield break;
        }else if (IsTypeWriter(1))
        {
            if (typeWriterWords)
            {
                Destroy(typeWriterWords.GetComponent(scriptName));
                typeWriterWords.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@"+words);
                newPlayerCtrl.guideStep.isEnd = true;
            }
            yield break;
        }
        else
        {

            // Third call: switch to the next step before the slide-out, so the Refresh at the end
            // handles that step.
            MoveToStep(myStep);
            
            EnabelMaskCollider(true);
            iTween.MoveTo(leftWords, iTween.Hash("position", new Vector3(-1000f, -7.5f, 0), "time", 0.5f,"islocal", true));
            yield return new WaitForSeconds(0.5f);
            EnabelMaskCollider(false);
            // The window stops catching taps so the next step's target button can be pressed
            // directly.
            EnabelSelfCollider(false);
            Refresh();
            yield break;
        }
    }

    /// <summary>
    /// Same three-call pattern as StepHandle, but on the right panel, which slides between x 65 and
    /// 1000. There is no mask collider around its slides.
    /// </summary>
    private IEnumerator DukeStepHandle(string words, NewPlayerStep myStep)
    {
        if (!newPlayerCtrl.guideStep.isBegin)
        {
            newPlayerCtrl.guideStep.isBegin = true;
            EnabelSelfCollider(true);
            iTween.MoveTo(rightWords, iTween.Hash("position", new Vector3(65f, 0, 0), "time", 0.5f, "islocal", true));
            yield return new WaitForSeconds(0.5f);
            if (dukeWords)
            {
                dukeWords.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@" + words);
                dukeWords.gameObject.AddComponent(scriptName);
            }

            yield break;
        }
        else if (IsTypeWriter(2))
        {
            if (dukeWords)
            {
                Destroy(dukeWords.GetComponent(scriptName));
                dukeWords.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@" + words);
                newPlayerCtrl.guideStep.isEnd = true;
            }
            yield break;
        }
        else
        {

            MoveToStep(myStep);
            iTween.MoveTo(rightWords, iTween.Hash("position", new Vector3(1000f, 0, 0), "time", 0.5f, "islocal", true));
            yield return new WaitForSeconds(0.5f);
            EnabelSelfCollider(false);
            Refresh();
            yield break;
        }
    }
    //替换主角的图片
    public void ChangeSprite(int choose)
    {
        // 1 shows the "Cat" sprite and 2 the "bluePrincess" sprite. Each also sets its own sprite
        // size and text position; any other value leaves everything as it is.
        switch (choose)
        {
            case 1:
                leftSprire.spriteName = "Cat";
                leftSprire.transform.localScale = new Vector3(152f, 246f, 1);
                leftSprire.transform.localPosition = new Vector3(-278, 4.5f, 0);
                typeWriterWords.transform.localPosition = new Vector3(-163f, -2, -1);
                break;
            case 2:
                leftSprire.spriteName = "bluePrincess";
                leftSprire.transform.localScale = new Vector3(280f, 171, 1f);
                leftSprire.transform.localPosition = new Vector3(-244, 4.5f, 0);
                typeWriterWords.transform.localPosition = new Vector3(-100f, -2, -1);
                break;
        }
    }

    public void MoveNext()
    {

        // Adds one to the enum value. For example, GardenOpenPot moves to whatever member follows
        // it in NewPlayerStep.
        newPlayerCtrl.newPlayerStep = (NewPlayerStep)(int)(newPlayerCtrl.newPlayerStep + 1);
        // The new GuideStep replaces the old one, so the flags of the previous step are not
        // carried over.
        newPlayerCtrl.guideStep = new GuideStep();
        newPlayerCtrl.guideStep.stepNo = newPlayerCtrl.newPlayerStep;

    }
    public void MoveToStep(NewPlayerStep myStep)
    {

        // Same as MoveNext, but jumps to a named step instead of the next enum value.
        newPlayerCtrl.newPlayerStep = myStep;
        newPlayerCtrl.guideStep = new GuideStep();
        newPlayerCtrl.guideStep.stepNo = newPlayerCtrl.newPlayerStep;

    }
    public void EnabelPointRoot(int type)
    {
        // 1 shows PointRoot and 2 hides it. Each does nothing if it is already in that state;
        // other values are ignored.
        switch (type)
        {
            case 1:
                if (!PointRoot.gameObject.activeInHierarchy)
                {
                    PointRoot.gameObject.SetActive(true);

                }
                break;
            case 2:
                if (PointRoot.gameObject.activeInHierarchy)
                {
                    PointRoot.gameObject.SetActive(false);
                }
                break;
        }
    }
    //判断文字发生器是否已经添加脚本 type1--typeWriterWords,type2--dukeWords
    public bool IsTypeWriter(int type)
    {
        // An attached TypewriterEffect means the line is still typing. The step handlers remove it
        // when they finish the line early. Type 1 checks the left label, type 2 the right; any
        // other value returns false.
        switch (type)
        {

            case 1:
                TypewriterEffect ts = typeWriterWords.gameObject.GetComponent<TypewriterEffect>();
                if (ts == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case 2:
                TypewriterEffect dk = dukeWords.gameObject.GetComponent<TypewriterEffect>();
                if (dk == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
                
        }
        return false;
    }

    private void switchMode(int type)
    {
        // Overlay layouts: 1 shows only the right panel, 2 only the left, 3 hides both panels and
        // maskMode, 4 hides both panels, and 5 shows both panels and maskMode.
        switch (type)
        {
            case 1://isActived typewriter words
            
                if(leftWords.gameObject.activeSelf){
                    leftWords.gameObject.SetActive(false);
                }

                if(!rightWords.gameObject.activeSelf)
                {
                    rightWords.gameObject.SetActive(true);
                }
                
                if(maskMode.gameObject.activeSelf)
                    maskMode.gameObject.SetActive(true);
                break;
            case 2:
                if(!leftWords.gameObject.activeSelf){
                    leftWords.gameObject.SetActive(true);
                }

                if(rightWords.gameObject.activeSelf){
                    rightWords.gameObject.SetActive(false);
                }

                if(maskMode.gameObject.activeSelf)
                    maskMode.gameObject.SetActive(true);
                break;
            case 3://hide both typewriter words
               
                if(leftWords.gameObject.activeSelf){
                    leftWords.gameObject.SetActive(false);
                }

                if(rightWords.gameObject.activeSelf){
                    rightWords.gameObject.SetActive(false);
                }

                if(maskMode.gameObject.activeSelf)
                    maskMode.gameObject.SetActive(false);
                break;
            case 4:
                if(leftWords.gameObject.activeSelf){
                    leftWords.gameObject.SetActive(false);
                }

                if(rightWords.gameObject.activeSelf){
                    rightWords.gameObject.SetActive(false);
                }

                if(maskMode.gameObject.activeSelf)
                    maskMode.gameObject.SetActive(true);
                break;
            case 5:
                // Mode 5 checks activeInHierarchy rather than activeSelf, so it also calls
                // SetActive when a parent is inactive.
                if(!leftWords.gameObject.activeInHierarchy){
                    leftWords.gameObject.SetActive(true);
                }

                if(!rightWords.gameObject.activeInHierarchy)
                {
                    rightWords.gameObject.SetActive(true);
                }

                if(!maskMode.gameObject.activeInHierarchy)
                    maskMode.gameObject.SetActive(true);
                break;
        }
    }

    private IEnumerator CreateAward()
    {
        // First call: show the award box and block input while the chip grows.
        if (!newPlayerCtrl.guideStep.isBegin)
        {
            newPlayerCtrl.guideStep.isBegin = true;
            EnabelSelfCollider(true);
			switchMode(4);
            ActiveBgCollider(1);
            if (!newPlayerBox.activeInHierarchy)
            {
                newPlayerBox.SetActive(true);
            }
            EnabelMaskCollider(true);
            // iTween calls OnChipPlayUpdate by name each frame with a value from (70,70,1) to
            // (130,130,1) over 2 s, and that value becomes the chip's local scale.
            iTween.ValueTo(gameObject, iTween.Hash("from", new Vector3(70f, 70f, 1f), "to", new Vector3(130f, 130f, 1f), "onupdate", "OnChipPlayUpdate", "time", 2f, "islocal", true));
            yield return new WaitForSeconds(2f);
            EnabelMaskCollider(false);
           

        }
        else
        {
            guangYun.SetActive(false);
            EnabelMaskCollider(true);
            if(mainWindow == null){
                mainWindow=(GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl).mainwin;
            }
            // The warehouse button's position in chipTex's parent space, used as the chip's flight
            // target.
            Vector3 warehousePos = CopyTargetPosToWhole(mainWindow.wareHouse, chipTex.transform);
            // The chip shrinks from 130 to 0 while it moves to the warehouse, both over 1 s, so it
            // disappears as it arrives.
            iTween.ValueTo(gameObject, iTween.Hash("from", new Vector3(130f, 130f, 1f), "to", new Vector3(0,0,0), "onupdate", "OnChipPlayUpdate", "time", 1f, "islocal", true));
            iTween.MoveTo(chipTex, iTween.Hash("position", warehousePos, "onupdatetarget", chipTex, "easeType", iTween.EaseType.linear, "time", 1f, "islocal", true));
            yield return new WaitForSeconds(1f);
            EnabelMaskCollider(false);
            // MoveToStep comes before Refresh so the recursive call handles MainWinW5.
            MoveToStep(NewPlayerStep.MainWinW5);
            newPlayerBox.SetActive(false);
            EnabelSelfCollider(false);
			switchMode(5);
            Refresh();

        }
    }
    /// <summary>
    /// Called by iTween through the "OnChipPlayUpdate" string, so renaming this method or changing
    /// its Vector3 parameter stops the chip animation.
    /// </summary>
    private void OnChipPlayUpdate(Vector3 vec)
    {
        chipTex.transform.localScale = vec;
    }

    private void OnChipDrop(Vector3 vec)
    {
        chipTex.transform.localScale = vec;
    }
    //点击花园
    private IEnumerator ClickGarden(){
        // Takes the main window from its control, scrolls the main screen right, and slides whole
        // to (255,-118) over 1 s with the mask collider blocking. Then it shows the ring around
        // the garden button.
        switchMode(4);
        ActiveBgCollider(2);
        MainWindowControl mainWinCtrl = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
        mainWindow = mainWinCtrl.mainwin;
        maskMode.GetComponent<BoxCollider>().enabled = true;
        mainWindow.MoveMainScreenToRight();
        iTween.MoveTo(whole, iTween.Hash("position", new Vector3(255f, -118f, 0), "time", 1f, "islocal", true));
        yield return new WaitForSeconds(1f);
        maskMode.GetComponent<BoxCollider>().enabled = false;
        mask.SetActive(true);
        // The ring is stretched to 1.5 by 1.9 before SetRingPosition rescales it to 1.8.
        mask.transform.localScale = new Vector3(1.5f, 1.9f, 0);
        SetRingPosition(whole.transform, new Vector3(20, 40, 0), new Vector3(1.8f, 1.8f, 0));
        SetWholePosition(whole.transform, new Vector3(50, 0, 0));

    }

    //设置园丁箭头位置
    public void SetArrowPostion(Transform targetPos,ArrowDerection dir)
    {
        // Creates an empty "copy" transform that sits where the target is but under maskMode.
        // Later steps destroy copyObject. Each call replaces the stored reference.
        copyObject = new GameObject("copy").transform;
        // Starting in the target's parent makes the copied local values match the target. The
        // reparent to maskMode below keeps that world position, since Unity keeps world pose when
        // parent is assigned.
        copyObject.parent = targetPos.parent;
        Debug.LogError("targetPos:::"+targetPos.name +"    targetPos.localPosition:" + targetPos.localPosition +"   targetPos.localScale::"+ targetPos.localScale);
        copyObject.localPosition = targetPos.localPosition;
        copyObject.localRotation = targetPos.localRotation;
        copyObject.localScale = targetPos.localScale;
        copyObject.transform.parent = maskMode.transform;
        // Only z is flattened to 0; x and y keep the converted position.
        copyObject.transform.localPosition = new Vector3(copyObject.transform.localPosition.x,copyObject.transform.localPosition.y,0);
    }


    //设置园丁的位置
    public void SetWholePosition(Transform targetPos, Vector3 posOffset)
    {
        // Places whole at the target's local position plus posOffset in the target's parent space,
        // then moves it under maskMode with z set to 0. For example, a target at (100,20) with
        // offset (50,0) puts whole at (150,20) in that space before the reparent.
        GameObject targetWho = new GameObject("Wholetarget");

        whole.transform.parent = targetPos.parent;
        whole.transform.localPosition = targetPos.localPosition + posOffset;
        whole.transform.localScale = Vector3.one;

        Debug.LogError("mask local pos:::====" + targetWho.transform.localPosition);

        whole.transform.transform.parent = maskMode.transform;
        whole.transform.localPosition = new Vector3(whole.transform.localPosition.x, whole.transform.localPosition.y, 0);
        targetWho.transform.parent = null;
        Destroy(targetWho);

    }
    //设置遮罩位置
    public void SetRingPosition(Transform targetPos, Vector3 posOffset, Vector3 ringScale)
    {
        // Moves the ring into the target's parent space at its local position plus posOffset, then
        // under PointRoot (keeping world position) with z set to 0.
        GameObject targetWho = new GameObject("targetCopy");
        mask.transform.parent = targetPos.parent;
        Debug.LogError("targetPos:::"+targetPos.name +"    targetPos.localPosition:" + targetPos.localPosition +"   targetPos.localScale::"+ targetPos.localScale);
        mask.transform.localPosition = targetPos.localPosition + posOffset;

        mask.transform.localScale = Vector3.one;
        Debug.LogError("mask local pos:::====" + targetWho.transform.localPosition);
        mask.transform.transform.parent = PointRoot;
        // The scale is set after reparenting, so ringScale is the final local scale whatever
        // PointRoot's scale is.
        mask.transform.localScale = ringScale;
        mask.transform.localPosition = new Vector3(mask.transform.localPosition.x, mask.transform.localPosition.y, 0);
        targetWho.transform.parent = null;
        Destroy(targetWho);

    }
    //设置镂空镜的相应位置
    public void SetWholeScale(Vector3 wholeScale)
    {
        // Sets only whole's local scale. Callers reset it to one after steps that stretch it.
        whole.transform.transform.localScale = wholeScale;
    }

    //复制物体位置
    public Vector3 CopyTargetPosToWhole(Transform targetTras, Transform wholePos)
    {
        // Maps a target's local position into the space of wholePos's parent (not wholePos
        // itself), using a temporary object that Unity's parent change moves to keep its world
        // position. Example: target at local (10,0,0) under a parent at world (100,0,0) with scale
        // 1, and wholePos's parent at the world origin with scale 1, gives (110,0,0).
        GameObject clone1 = new GameObject("Clone");
        clone1.transform.parent = targetTras.parent;
        clone1.transform.localPosition = targetTras.transform.localPosition;
        clone1.transform.parent = wholePos.parent;
        Vector3 targetPos = clone1.transform.localPosition;
        Destroy(clone1);

        return targetPos;
    }
    //移动到花
    private void MoveToPot()
    {

        // First call: attach whole to the "Button_PutInPlant" garden button at local (0,0,-500),
        // put the arrow on the first garden button and show the ring. A later call just moves to
        // the next step. If no button has that name, whole stays where it was.
        if (!newPlayerCtrl.guideStep.isBegin)
        {
            //引导花盆按钮对象
            for (int i = 0; i < gardenButtons.Count; i++)
            {
                if (gardenButtons[i].gameObject.name == "Button_PutInPlant")
                {
                    Debug.Log("i:::" + i);
                    whole.transform.parent = gardenButtons[i].gameObject.transform;
                    whole.transform.localPosition = new Vector3(0,0,-500);
                    break;
                }
            }
            
            switchMode(4);
            // This ring position is overwritten a few lines down by SetRingPosition.
            mask.transform.localPosition = new Vector3(-0.4f, 0.16f, 3);
            ActiveLabel(2);
            SetArrowPostion(gardenButtons[0].transform,ArrowDerection.ToawardsDown);
            PointRoot.gameObject.SetActive(true);
            SetWholeScale(Vector3.one);
            SetRingPosition(whole.transform, Vector3.zero, new Vector3(1.5f,1.5f,0));


        }
        else
        {
            MoveNext();
        }
    }
    //选择向日之心
    private  void GardenChooseOrg1()
    {
        // The ring is offset (-41,-38) from the first organism button, while whole sits exactly on
        // it.
        SetRingPosition(orgButtons[0].transform, new Vector3(-41, -38, 0), Vector3.one * 1.5f);
        SetWholePosition(orgButtons[0].transform, Vector3.zero);
        SetWholeScale(Vector3.one);
    }
    //选择紫爱花
    private void GardenChooseOrg2()
    {
    }
    //退出仓库界面
    private void GardenChooseOrgExit() {

        // GameObject.Find returns only active objects, so the garden warehouse window must be open
        // and named "GardenWareHouseWindow", or GetComponent is called on null.
        GardenWareHouseWindow window = GameObject.Find("GardenWareHouseWindow").GetComponent<GardenWareHouseWindow>();
        Vector3 vpos = CopyTargetPosToWhole(window.closeBtn, whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
        whole.transform.localScale = Vector3.one;
        // A ring z offset of 1, as in the watering and recycle steps, where the other steps use 0.
        SetRingPosition(whole.transform, new Vector3(0, 0, 1), new Vector3(1.5f, 1.5f, 0));


    }

    //花园的浇水
    private void GardenWater()
    {

        PointRoot.gameObject.SetActive(true);
        // The garden window is looked up by its scene name each time, not held in a reference.
        GardenWindow window = GameObject.Find("GardenWindow").GetComponent<GardenWindow>();
        Vector3 vpos = CopyTargetPosToWhole(window.WateringButton.transform, whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
        SetRingPosition(whole.transform, new Vector3(0, 0, 1), new Vector3(1.5f, 1.5f, 0));

    }
    //花园的回收
    private void GardenRecycle() {
        EnabelPointRoot(1);
        GardenWindow window = GameObject.Find("GardenWindow").GetComponent<GardenWindow>();
        // Same placement as GardenWater, but on the recycle button and with whole's scale reset.
        Vector3 vpos_2 = CopyTargetPosToWhole(window.RecyclePlantButton.transform, whole.transform);
        whole.transform.localPosition = new Vector3(vpos_2.x, vpos_2.y, 0);
        SetWholeScale(Vector3.one);
        SetRingPosition(whole.transform, new Vector3(0, 0, 1), new Vector3(1.5f, 1.5f, 0));

    }
    //花园的退出
    private void GardenWinExit()
    {

        EnabelPointRoot(1);
        GardenWindow window = GameObject.Find("GardenWindow").GetComponent<GardenWindow>();
        // Targets the garden's return button, which takes the player back to the main window for
        // MainWinClickS.
        Vector3 vpos_3 = CopyTargetPosToWhole(window.ReturnButton.transform, whole.transform);
        whole.transform.localPosition = new Vector3(vpos_3.x, vpos_3.y, 0);
        SetWholeScale(Vector3.one);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));
    }

    //选择融合生物
    private void StrenWinChooseOrg()
    {
        EnabelPointRoot(1);
        SetWholeScale(Vector3.one);
        ActiveBgCollider(1);
        StrenthFactoryWin window = GameObject.Find("CompoundWindow").GetComponent<StrenthFactoryWin>();
        Debug.LogWarning("secondOrg.localPosition::::" + window.secondOrg.localPosition);

        // The highlight is placed 0.35 s later, so the log lines here still show whole's old
        // position.
        StartCoroutine(WaitTime(window.secondOrg, whole.transform,0));
        Debug.LogWarning("whole.transform.localPosition:::::" + whole.transform.localPosition);
        ActiveLabel(1);
        ActiveLabelBack(1);
        // Text panel layout for this hint. The numbers are fixed for this window's layout.
        textRoot.transform.localPosition = new Vector3(264.58f, -150f, 0);
        textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin10");
        textLabel.transform.localPosition = new Vector3(-172f, -2f, -10f);

        textBack.transform.localPosition =UnityUtilty.GetVector3Zero();
        textBack.transform.localScale = new Vector3(371f, 43f, 1f);
        Debug.LogWarning("The End  whole.transform.localPosition:::::" + whole.transform.localPosition);
    }
    private IEnumerator StrWaitTime(Transform targetPos, Transform wholePos, float z,float time) {

        yield return new WaitForSeconds(time);
        Vector3 pos = CopyTargetPosToWhole(targetPos, wholePos);
        whole.transform.localPosition = new Vector3(pos.x, pos.y, z);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));

    }
    /// <summary>
    /// Waits 0.35 s, then puts whole over targetPos in whole's parent space at depth z and rings
    /// it. Callers start it from steps whose target window may still be opening.
    /// </summary>
    private IEnumerator WaitTime(Transform targetPos,Transform wholePos,float z){

            yield return new WaitForSeconds(0.35f);
            Vector3 pos = CopyTargetPosToWhole(targetPos, wholePos);
            whole.transform.localPosition = new Vector3(pos.x, pos.y, z);
            SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));
        
    }

    //一键进化
    private void OneEvolve()
    {
        EnabelPointRoot(1);
        SetWholeScale(Vector3.one);
        StrenthFactoryWin window = GameObject.Find("CompoundWindow").GetComponent<StrenthFactoryWin>();
        // The first of the one-key buttons is the highlighted one.
        Vector3 vpos = CopyTargetPosToWhole(window.onebuttons[0].transform, whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));
        textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin11");
        textLabel.transform.localPosition = new Vector3(-172f, -2f, -10f);
        textBack.transform.localScale = new Vector3(358f, 47f, 1f);
        textRoot.transform.localPosition = new Vector3(271.26f, -25f, 0);
    }

    //花费金币进化
    private void OneEvolveCostMoney()
    {
        EnabelPointRoot(1);
        SetWholeScale(Vector3.one);
        ActiveBgCollider(1);
        OptionWindow window = GameObject.Find("OptionWindow").GetComponent<OptionWindow>();
        // Both whole and PointRoot are placed at z -13000 for the confirm dialog's button.
        StartCoroutine(WaitTime(window.buttonSure, whole.transform, -13000f));
        PointRoot.localPosition = new Vector3(0, 0, -13000f);

        ActiveLabel(2);
    }
    //进化成功之后点击
    private void EvolveSuccess()
    {
        EnabelPointRoot(1);
        SetWholeScale(Vector3.one);
        ActiveBgCollider(1);
        PlantInfoChangeWin window = GameObject.Find("PlantChangeWindow").GetComponent<PlantInfoChangeWin>();
        // The highlight goes on the change window's confirm button after the 0.35 s delay, at z 0.
        StartCoroutine(WaitTime(window.buttonSure, whole.transform, 0.0f));
        ActiveLabel(1);
        textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin12");
        textLabel.transform.localPosition = new Vector3(-172f, -2f, -215f);
        textRoot.transform.localPosition = new Vector3(207f, -42f, -200);
        textBack.transform.localPosition = new Vector3(-8.2f, 0f, -4f);
        textBack.transform.localScale = new Vector3(364f, 48f, 1f);
    }

    //退出外面的
    private void StrWinExit()
    {
        EnabelPointRoot(1);
        SetWholeScale(Vector3.one);
        StrenthFactoryWin window = GameObject.Find("CompoundWindow").GetComponent<StrenthFactoryWin>();
        // Uses the evolve window's closeBtn, found by the scene name "CompoundWindow".
        Vector3 vpos = CopyTargetPosToWhole(window.closeBtn, whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
        SetRingPosition(whole.transform, UnityUtilty.GetVector3Zero(), new Vector3(1.5f, 1.5f, 0));
        ActiveLabel(2);

    }

    //点击好友狩猎场
    private void ClickFriendHunting()
    {
        EnabelPointRoot(1);
        
        SetWholeScale(new Vector3(1.5f, 1.5f, 0));
        // Fixed coordinates at z -13000, matched by PointRoot. The ring is scaled 2.5.
        whole.transform.localPosition = new Vector3(8f, -33.33f, -13000f);
        PointRoot.localPosition = new Vector3(0, 0, -13000f);
        SetRingPosition(whole.transform, Vector3.zero, new Vector3(2.5f, 2.5f, 0));
         ActiveLabel(2);

    }
    //点击狩猎
    private void ClickHunting()
    {

        EnabelPointRoot(1);
        MainWindowControl mainWinCtrl = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
        // Refreshes mainWindow from its control before the hunting screens open.
        mainWindow = mainWinCtrl.mainwin;
        SetWholeScale(new Vector3(2, 1.55f, 1));
        whole.transform.localPosition = new Vector3(-182.62f,-28f,-13000f);
        SetRingPosition(whole.transform, new Vector3(85,6,0), new Vector3(2.5f, 2.5f, 0));

    }


    //点击进入狩猎场
    private void ClickCave()
    {

        // Fixed coordinates with no button lookup. Whole is scaled 2 in x and y and 0 in z.
        whole.transform.localPosition = new Vector3(-234.2f, -188.87f, 0);
        whole.transform.localScale = new Vector3(2f, 2f, 0f);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(2, 2, 0));
    }

    //选择1
    private IEnumerator WaitBattleTime(Transform targetPos, Transform wholePos, float z,string name)
    {

        
        yield return new WaitForSeconds(0.35f);
        // The slot is found by child name under the plant root, for example "0" for the first
        // plant, after the same 0.35 s delay as WaitTime.
        Transform tra = targetPos.FindChild(name);
        Vector3 pos = CopyTargetPosToWhole(tra, wholePos);
        whole.transform.localPosition = new Vector3(pos.x, pos.y, z);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));

    }
    private void BattleChooseOrg1()
    {
        ActiveBgCollider(1);
        Debug.LogError("choose -------Org1--------");

        // The plant-choose window must be active under the name "PVZ_plantChoose" for
        // GameObject.Find.
        PlantChooseWindow window = GameObject.Find("PVZ_plantChoose").GetComponent<PlantChooseWindow>();


        // The delayed lookup gives the plant list time to fill before child "0" is searched.
        StartCoroutine(WaitBattleTime(window.MyPlantRoot1, whole.transform,0,"0"));
        SetWholeScale(Vector3.one);
        ActiveLabel(1);
        textRoot.transform.localPosition = new Vector3(-42, 13, 0);
        textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin14");
        textBack.transform.localScale = new Vector3(386f, 77f, 1f);
        textBack.transform.localPosition = new Vector3(6.6f, 0f, 0f);

    }
    //选择2
    private void BattleChooseOrg2()
    {
        Debug.LogError("choose -------Org2--------");

        PlantChooseWindow window = GameObject.Find("PVZ_plantChoose").GetComponent<PlantChooseWindow>();
        // Child "1" is looked up at once, with no delay, because the list was already filled at
        // ConfigurTeam_1.
        Vector3 vpos = CopyTargetPosToWhole(window.MyPlantRoot1.FindChild("1"), whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
       
        SetWholeScale(Vector3.one);
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f, 1.5f, 0));

        Debug.LogError("------------point " + point.transform.localPosition);
        ActiveLabel(2);
        
    }
    

    //开始战斗
    private void BattleStart()
    {

        PlantChooseWindow window = GameObject.Find("PVZ_plantChoose").GetComponent<PlantChooseWindow>();
        Vector3 vpos = CopyTargetPosToWhole(window.BattleStarBtton, whole.transform);
        whole.transform.localPosition = new Vector3(vpos.x, vpos.y, 0);
        // The frame is twice as wide for the start button.
        SetWholeScale(new Vector3(2, 1, 1));
        SetRingPosition(whole.transform, new Vector3(0, 0, 0), new Vector3(1.5f,1.5f,0));
        textRoot.transform.localPosition = new Vector3(312, -15, 0);
        textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@newPlayerGuideWin15");
        textBack.transform.localPosition = new Vector3(-62f, 0f, 1f);
        textBack.transform.localScale = new Vector3(242f, 51f, 1f);
    }
    private void BattleWinSure() {
        // Hides both panels and maskMode for the battle.
        switchMode(3);
    }
    //等待0.5秒之后显示狩猎场箭头
    private IEnumerator ShowArrowInFriendHunting() {

       
        // Runs 0.15 s after the WaitTime that FriendHuntingExit started at the same moment, so the
        // arrow is placed after the highlight. Logs instead of throwing when no CaveWindow is
        // registered.
        yield return new WaitForSeconds(0.5f);
        NGUI_windowBase win = GameManager.GetInstance().NGUIManager.GetWindowByType<CaveWindow>();
        if (win != null)
        {
            SetArrowPostion(((CaveWindow)win).BackButton.transform, ArrowDerection.ToawardsUp);
            SetWholeScale(Vector3.one);

        }
        else {
            Debug.LogError("CaveWindow is null");
        }

    }
    //狩猎场退出
    private void FriendHuntingExit() {
        EnabelPointRoot(1);
        Debug.LogError("执行好友狩猎场箭头退出code");
        CaveWindow window = GameObject.Find("CaveWindow").GetComponent<CaveWindow>();
        // The highlight is placed by the 0.35 s coroutine, and the arrow by
        // ShowArrowInFriendHunting.
        StartCoroutine(WaitTime(window.BackButton.transform, whole.transform, 0.0f));
        SetWholeScale(Vector3.one);
        switchMode(5);
        StartCoroutine(ShowArrowInFriendHunting());
        ActiveLabel(2);

    }
    private void SettleReward()
    {
        // The server call that ends the guide. It runs after MainWinW6 has removed every
        // intercept.
        GameManager.GetInstance().PlayerManager.SendChangeIsNewPlayer(OnLoadingSuccess);
    }
    private void OnLoadingSuccess(object obj )
    {
        Debug.LogError("收到了后台返回的节点");
        // Clearing is_new stops init from rerunning the guide.
        GameManager.GetInstance().PlayerManager.playerInfo.is_new = 0;
        PlayerDataClass.NewPlayerNetData data = obj as PlayerDataClass.NewPlayerNetData;
        // These two values are written straight into the local player info, not read from the
        // reply.
        GameManager.GetInstance().PlayerManager.playerInfo.gold_count = 80000;
        GameManager.GetInstance().PlayerManager.playerInfo.hunt_count = 6;
        // data comes from an as-cast, so a reply that is not NewPlayerNetData reaches CheckOrgData
        // as null.
        CheckOrgData(data);
        //新手任务
        TaskWindowControl taskCtrl = GameManager.GetInstance().UIControlManager.GetControl("TaskWindowControl") as TaskWindowControl;
        // The task window opens once the guide data has been settled.
        taskCtrl.OpenWindow();
        
    }
    //检查生物的数据
    private void CheckOrgData(PlayerDataClass.NewPlayerNetData data)
    {
        // Maps server organisms onto fixed warehouse ids: pid 1 updates 345949 and pid 164 updates
        // 345950, each only if that id is in the warehouse. Other pids are ignored.
        foreach (ChangeOrganismInfo info in data.organisms)
        {
            if (info.pid == 1) {
                OrganismsInfo realInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(345949);

                if (realInfo != null)
                {
                    GameManager.GetInstance().WareHouseManager.UpdateOrgInfoHandle(345949, info);
                }


            }
            else if (info.pid == 164)
            {
                OrganismsInfo realInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(345950);

                if (realInfo != null)
                {
                    GameManager.GetInstance().WareHouseManager.UpdateOrgInfoHandle(345950, info);
                }
            }
        }
        //销毁自身
        Destroy(gameObject);
        newPlayerCtrl.Dispose();
    }
    /// <summary>
    /// 1 shows the hint text root and 2 hides it. Nothing happens if it is already in that state.
    /// </summary>
    public void ActiveLabel(int type)
    {
        switch (type)
        {
            case 1:
                if (!textRoot.activeInHierarchy)
                {
                    textRoot.SetActive(true);
                }
                break;
            case 2:
                if (textRoot.activeInHierarchy)
                {
                    textRoot.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Same on/off rule as ActiveLabel, but for the label's background sprite.
    /// </summary>
    public void ActiveLabelBack(int type)
    {
        switch (type)
        {
            case 1:
                if (!textBack.gameObject.activeInHierarchy)
                {
                    textBack.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (textBack.gameObject.activeInHierarchy)
                {
                    textBack.gameObject.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Always makes maskMode active. Type 1 also moves whole and point to x 2000 during dialogue;
    /// type 2 only activates the mask.
    /// </summary>
    public void ActiveBgCollider(int type)
    {
        if (!maskMode.activeInHierarchy)
        {
            maskMode.SetActive(true);
        }
        switch (type)
        {
            case 1:
                whole.transform.localPosition = new Vector3(2000, -43, 0);
                point.transform.localPosition = new Vector3(2000, -43, 0);
                break;
            case 2:
                break;
        }
    }
    public void ActivePoint(int type) {
         Debug.Log("ActivePoint=======" + type);
        switch (type)
        {
            case 1:
                if(!point.activeInHierarchy)
                {
                    point.SetActive(true);
                }
                break;
            case 2:
                if (point.activeInHierarchy)
                {
                    // Assumes point has an iTween whenever it is active. The tween is stopped and
                    // removed before hiding, so it does not resume when point is shown again.
                    iTween tempT = point.GetComponent<iTween>();
                    tempT.isRunning = false;
                    Destroy(tempT);
                    point.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// The window's BoxCollider decides whether taps reach OnClick. Dialogue steps turn it on, and
    /// button steps turn it off so the real button gets the tap.
    /// </summary>
    public void EnabelSelfCollider(bool enabel) {
        gameObject.GetComponent<BoxCollider>().enabled= enabel;
    }
    public void EnabelMaskCollider(bool enabel) {
        maskMode.GetComponent<BoxCollider>().enabled = enabel;
    }
    /// <summary>
    /// NGUI sends OnClick to the object whose collider was hit, so each tap on the window while its
    /// collider is on moves the guide through Refresh.
    /// </summary>
    public void OnClick() {
        Refresh();
    }
    #region 重载
    public override void DoDisable()
    {
        base.DoDisable();
    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        // Skipping asks the server to clear the new-player flag. Locally, is_new is set to 0 only
        // in the callback. Then all intercepts are removed and the window is destroyed right away.
        if (button.name == "SkipLabel")
        {
            GameManager.GetInstance().PlayerManager.SendChangeIsNewPlayer(new Action<object>(eventOK =>
            {
                GameManager.GetInstance().PlayerManager.playerInfo.is_new = 0;
            }));
            //清除激活的网络拦截事件
            GameManager.GetInstance().NetWorkManager.RemoveAllMessStopEvent();
            Destroy(this.gameObject);
        }
    }
    #endregion
}
