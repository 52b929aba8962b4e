/*
 * Drives the territory screen for one player. InitTerritoryWindow takes that player's
 * TerritoryData, lays out the colony slots and the home land, and sets the go-home and quit
 * buttons and the remaining-occupy label. Player actions (occupy, resist, help, force quit,
 * release, buying challenge times) go through the shared TerritoryControl, which also holds the
 * current action, the IsScuess flag and the challenge count. After a successful request the window
 * usually calls GoToTerritoryLand, which fetches fresh data and hands it to the control's
 * OpenTerritoryWindow. OccupyTerritoryHandle arms a post-action banner, and DoUpdate shows it
 * after a one-second delay and then resets the action to None. Friend navigation moves friendIndex
 * through the friend list and skips friends below level 8.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 领地界面 
/// </summary>
public class TerritoryWindow : NGUI_windowBase 
{
    /// <summary>
    /// Shows territory_max minus territory_other, next to territory_max.
    /// </summary>
    public UILabel LeftCanOccupyLandsCountLabel;
    /// <summary>
    /// Compared with the local player's id to tell the home territory from a visited one.
    /// </summary>
    private int currentTerritoryPlayerId;
    private TerritoryControl territoryControl;
    /// <summary>
    /// Colony slot buttons in display order. Only the first territory_max slots are shown.
    /// </summary>
    public List<TerritoryButton> ColonyLands;
    public TerritoryButton HomeLand;
    private TerritoryData territoryData;
    private int HomeLandIndex = 0;
    /// <summary>
    /// AddFunctionButton creates this list on first use and ClearFunctionButtons empties it; it is
    /// null until the first button.
    /// </summary>
    private List<GameObject> functionButtons;
    public GameObject functionButtonTemplate;
    public UIButton GoHomeButton;
    public UIButton QuitButton;
	/// <summary>
	/// Sized to the full screen while function buttons exist and set to zero when they are cleared.
	/// </summary>
	public BoxCollider ClearFuntionButtonCol;
    public TerritoryPlantTipsWindow TerritoryTipsWin;
    /// <summary>
    /// Set by OccupyTerritoryHandle and destroyed when the delayed banner appears.
    /// </summary>
    private GameObject effectOccpyScuess;
    private bool needShowBanner;
    /// <summary>
    /// Counted down in DoUpdate and never reset in this class. If needShowBanner is set again
    /// later, the banner shows on the next update.
    /// </summary>
    private float showBannerDelay = 1f;
    /// <summary>
    /// Kept so that a refresh re-initialises the window opened by the first call instead of opening
    /// another.
    /// </summary>
    private RecommendTerritoryWindow recommendWin;
    /// <summary>
    /// Index into friends_info of the friend being visited. It stays -1 until SetFriendIndex or
    /// navigation moves it.
    /// </summary>
    private int friendIndex = -1;
    public int CurrentMainTerritoryPlayerId 
    {
        get
        {
            return currentTerritoryPlayerId;
        }
    }
    public void SetFriendIndex(int index)
    {
        this.friendIndex = index;
    }
    /// <summary>
    /// This must run before the other methods: it stores territoryControl and territoryData, which
    /// they all read.
    /// </summary>
    public void InitTerritoryWindow(TerritoryData territoryInfoData,int territoryPlayerId,TerritoryControl territoryControl)
    {
        
        this.territoryControl = territoryControl;
        territoryData = territoryInfoData;
        this.currentTerritoryPlayerId = territoryPlayerId;
        CheckShowGoHomeAndQuitButton();
        UpdatePlayerLeftOccupyCout();
        int localcolonylandIndex = 0;
        // The loop runs ColonyLands.Count + 1 times because one entry may be the owner's own land.
        // That entry goes to HomeLand and does not use a slot, and localcolonylandIndex advances
        // only for the other entries. Example with 3 slots, territory = [A, B(owner), C] and
        // territory_max 2: A fills slot 0, B goes to HomeLand, C fills slot 1, and the fourth pass
        // has no entry, so slot 2 is hidden because 2 >= 2.
        for (int index = 0; index < ColonyLands.Count + 1;index++)
        {

           //初始化自己的领地信息
            OccupyTerritoryInfo occupyTerritoryInfo = null;
            // territory may be shorter than the loop, so the missing entries are null.
            if (index < territoryData.territory.Count)
            {
                occupyTerritoryInfo = territoryData.territory[index];
            }            
            
            if (localcolonylandIndex < ColonyLands.Count)
            {
                var localColonyLand= ColonyLands[localcolonylandIndex];
                if (localcolonylandIndex >= territoryInfoData.territory_max)
                {
                    localColonyLand.CheckShowTerritoryButton(false);
                }
                else
                {
                    localColonyLand.CheckShowTerritoryButton(true);
                    // Slots get every entry except the owner's, including null ones.
                    if (occupyTerritoryInfo == null || (occupyTerritoryInfo!=null&&occupyTerritoryInfo.user_id!= this.currentTerritoryPlayerId))
                    {
                        localColonyLand.SetTerritoryLand(occupyTerritoryInfo, this.currentTerritoryPlayerId);
                    } 
                }
            }
            
            // Any entry whose user_id matches the shown player opens the title window and goes to
            // HomeLand.
            if (occupyTerritoryInfo != null && occupyTerritoryInfo.user_id == this.currentTerritoryPlayerId)
            {                
                territoryControl.OpenPlayerTitleWindow(occupyTerritoryInfo);
            
                HomeLand.SetTerritoryLand(occupyTerritoryInfo, this.currentTerritoryPlayerId);
            }
            else
            {
                localcolonylandIndex++;
            }
        }
        // This runs after the layout so the success effect can attach to HomeLand.
        OccupyTerritoryHandle();
    }

    /// <summary>
    /// isRefesh false opens and stores the recommend window. A refresh reuses the stored one.
    /// </summary>
    public void GetRecommendPlayerTerritoryInfo(bool isRefesh)
    {
        TerritoryControl control = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
        control.RequestRecommendTerritory(
            (obj) =>
            {
                try
                {
                    // The reply is a JSON string mapped by LitJson. Any exception in mapping or in
                    // window setup is only logged.
                    RecommendTerritoryData data = JsonMapper.ToObject<RecommendTerritoryData>(obj as string);
                    if (!isRefesh)
                    {
                        recommendWin = GameManager.GetInstance().NGUIManager.OpenWindow<RecommendTerritoryWindow>("RecommendTerritoryWindow");
                    }
                    recommendWin.InitRecommendTerritoryWindow(this, data);
                }
                catch(Exception exp)
                {
                    Debug.LogError(exp.Message);
                }
                
            }
            );
    }
    /// <summary>
    /// 检查是否显示返回自己地盘和退出按钮
    /// </summary>
    private void CheckShowGoHomeAndQuitButton()
    {
        // Exactly one of the two buttons is active: quit at home, go-home when visiting.
        if (IsInCurrentPlayerTerritory())
        {
            GoHomeButton.gameObject.SetActive(false);
            QuitButton.gameObject.SetActive(true);
        }
        else
        {
            GoHomeButton.gameObject.SetActive(true);
            QuitButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Order of steps: close the title window only at home, call RemoveLastTerritoryPlayer, close
    /// this window through the control, reopen the main window, then set the action to None so no
    /// banner is pending.
    /// </summary>
    private void CloseWindowHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        if(IsInCurrentPlayerTerritory())
        {
            GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>().CloseWindow();
        }
        territoryControl.RemoveLastTerritoryPlayer();
        territoryControl.CloseWindow();
        GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>().OpenWindow();
        territoryControl.CurrentTerritoryAction = TerritoryControl.TerritoryAction.None;
    }

    /// <summary>
    /// Dispatch is by the clicked GameObject's name. Renaming a button in the scene drops its case,
    /// and unmatched names get only the base handling.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "backButton":
                {
                    CloseWindowHandle();
                    break;
                }
            case "gohomeButton":
                {
                    //返回自己领地界面
                    GameManager.GetInstance().AudioManager.AddSound("button_normal");
                    GoToTerritoryLand(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
                    break;
                }
            case "Button_next":
                {
                    //跳转到下一位好友的领地
                    GoToNextOrLastTerritoryLand(1);
                    break;
                }
            case "Button_last":
                {
                    //跳转到上一位好友的领地
                    GoToNextOrLastTerritoryLand(0);
                    break;
                }
            case "BackColliderButton":
                {
                    //清除按钮
                    ClearFunctionButtons();
                    break;
                }
        }

    }

    /// <summary>
    /// 是否是在自己领地
    /// </summary>
    /// <returns></returns>
    public bool IsInCurrentPlayerTerritory()
    {
      return  this.currentTerritoryPlayerId == GameManager.GetInstance().PlayerManager.playerInfo.player_ID;
    }
    /// <summary>
    /// 进入下一个有领地好友的领地
    /// </summary>
    /// <param name="NextOrLast">0 代表进入上一个领地 1 代表进入下一个领地</param>
    private void GoToNextOrLastTerritoryLand(int NextOrLast)
    {
        // Going forward from the last friend shows an error banner, and the check runs before the
        // index moves. Example with friend levels [5, 9] and friendIndex -1: next moves to 0,
        // level 5 recurses, then moves to 1, and level 9 opens that friend's land.
        if(NextOrLast==1 &&this.friendIndex==GameManager.GetInstance().Friendmanager.friendData.friends_info.Count-1)
        {
            Debug.LogError("----------1111---");
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession033"));
            return;
        }
        else if (NextOrLast == 0)
        {
            Debug.LogError("----------22---");
            // Going back from -1 has nowhere to go. Going back from 0 returns to the local
            // player's own land and leaves friendIndex at 0.
            if(friendIndex==-1)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_low");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession031"));
                return;
            }
            else if(friendIndex==0)
            {
                Debug.LogError("----------2---");
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.currentTerritoryPlayerId = GameManager.GetInstance().PlayerManager.playerInfo.player_ID;
                GoToTerritoryLand(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
                return;
            }
        }
        // The index moves before the range check, so a skipped low-level friend still moves
        // friendIndex along for the next recursive step.
        if(NextOrLast==0)
        {
            friendIndex--;
        }
        else
        {
            friendIndex++;
        }
        if (GameManager.GetInstance().Friendmanager.friendData.friends_info.Count > friendIndex )
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            FriendInfo friendinfo = GameManager.GetInstance().Friendmanager.friendData.friends_info[friendIndex];
            if( friendinfo!=null)
            {
                // Friends below level 8 are skipped by recursing in the same direction, and each
                // step plays the button sound. Forward recursion ends at the last-friend check
                // above, and backward recursion ends at index 0, which goes home.
                if (friendinfo.level >= 8)
                {
                    GoToTerritoryLand(friendinfo.id);
                }
                else
                {
                    GoToNextOrLastTerritoryLand(NextOrLast);
                }
                return;
            }
        }
        // This is reached only when the moved index is past the list or the entry is null;
        // friendIndex keeps its moved value.
        Debug.LogError(NextOrLast + " NextOrLast friendIndex:::::::::::::::::=====::::::::::::::::" + friendIndex);
    }
    

    private void UpdatePlayerLeftOccupyCout()
    {
        if(LeftCanOccupyLandsCountLabel!=null)
        {
            // Example: territory_max 5 and territory_other 2 pass 3 and 5 into the
            // @Territory_Count string.
            int trueCanOccupyLandsCount = territoryData.territory_max - territoryData.territory_other;
            LeftCanOccupyLandsCountLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_Count", trueCanOccupyLandsCount.ToString(), territoryData.territory_max.ToString(), null, null, null);
        }
    }

    /// <summary>
    /// 释放领地
    /// </summary>
    public void ReleaseOccupyTerritory(OccupyTerritoryInfo territoryInfo)
    {
        // The release request uses the territory owner's user_id. On success each reward present
        // as a number or string is added to the local player. Both amounts, 0 when absent, go into
        // a banner with the owner's nickname. The released organisms leave the warehouse's
        // territory list, IsScuess is set and the current territory reloads. On failure only
        // IsScuess is cleared.
        territoryControl.RequestReleaseTerritory(territoryInfo.user_id,
            (obj) =>
            {
                NetRequestNode node = obj as NetRequestNode;
                int tmpMoney = 0;
                int tmpHonor = 0;
                Debug.LogError("node::::" + node.netNode.text);
                if (node.JsonData.ContainsKey("money"))
                {
                    if (node.JsonData["money"].Type == JSONValueType.Number)
                    {
                        tmpMoney = (int)node.JsonData["money"].Number;
                    }
                    else if (node.JsonData["money"].Type == JSONValueType.String)
                    {
                        tmpMoney = UnityUtilty.ConvertData<int>(node.JsonData["money"].Str);
                    }
                    GameManager.GetInstance().PlayerManager.playerInfo.gold_count += tmpMoney;
                }
                if (node.JsonData.ContainsKey("honor"))
                {
                    if (node.JsonData["honor"].Type == JSONValueType.Number)
                    {
                        tmpHonor = (int)node.JsonData["honor"].Number;
                    }
                    else if (node.JsonData["honor"].Type == JSONValueType.String)
                    {
                        tmpHonor = UnityUtilty.ConvertData<int>(node.JsonData["honor"].Str);
                    }
                    GameManager.GetInstance().PlayerManager.playerInfo.honour += tmpHonor;
                }
                // CreateErrorBanner is used here for a success message too; the language key picks
                // the text.
                string errStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@possession014", territoryInfo.user_nickname, tmpMoney.ToString(), tmpHonor.ToString(), null, null);
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(errStr);
                foreach (var org in territoryInfo.organisms)
                {
                    GameManager.GetInstance().WareHouseManager.RemoveOrgFromTerritoryList(org.id);
                }
                
                territoryControl.IsScuess = true;
                GoToTerritoryLand(this.currentTerritoryPlayerId);
                
            }
            ,
            (obj) =>
            {
                territoryControl.IsScuess = false;
            });
    }

    /// <summary>
    /// Proceeds only when the control reports enough challenge times. Unlike Help and Occupation,
    /// this saves occupied_nickname rather than user_nickname before the shared challenge path.
    /// </summary>
    public void AgainstOccupyTerritory(OccupyTerritoryInfo territoryInfo,int type)
    {
        if (territoryControl.CheckChallengeTimeEnough())
        {
            territoryControl.SaveInfoBeforeBattle(TerritoryControl.TerritoryAction.Resist, territoryInfo.occupied_nickname);
            this.ChallengeOccupyTerritory(territoryInfo, type);
        }

    }
    /// <summary>
    /// 协助领地
    /// </summary>
    /// <param name="territoryInfo"></param>
    /// <param name="type">0 为攻击态 1 为协助态</param>
    public void HelpOccupyTerritory(OccupyTerritoryInfo territoryInfo, int type)
    {
        // Gated by the control's help check rather than by the challenge-time check.
        if (territoryControl.CheckCanHelpTerritory(territoryInfo))
        {
            territoryControl.SaveInfoBeforeBattle(TerritoryControl.TerritoryAction.Help, territoryInfo.user_nickname);
            this.ChallengeOccupyTerritory(territoryInfo, type);
        }
    }

    /// <summary>
    /// 战斗胜利弹出对话框banner
    /// </summary>
    /// <param name="isBattleWin"></param>
    private void ShowBannerAfterBattle(bool isBattleWin)
    {
        // On a win the key depends on the action: Occupation and QiangTui share one, Resist and
        // Help each have their own, and any other action is logged with the key left empty. On a
        // loss Help has one key and every other action another.
        string languageName = string.Empty;

        if (isBattleWin)
        {
            if (territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Occupation || territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.QiangTui)
            {
                languageName = "@possession010";
            }
            else if (territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Resist)
            {
                languageName = "@possession012";
            }
            else if (territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Help)
            {
                languageName = "@possession008";
            }
            else
            {
                Debug.LogError("territoryControl.CurrentTerritoryAction::::" + territoryControl.CurrentTerritoryAction.ToString());
            }
        }
        else
        {
            if (territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Help)
            {
                languageName = "@possession009";
            }
            else
            {
                languageName = "@possession011";
            }
        }
        // The chosen string is filled with the control's TerritoryPlayerName.
        string Tmpbanner = GameManager.GetInstance().LanguageManager.GetLanguageByName(languageName, territoryControl.TerritoryPlayerName, string.Empty, string.Empty, string.Empty, string.Empty);
        GameManager.GetInstance().NGUIManager.CreateErrorBanner(Tmpbanner);
    }


    /// <summary>
    /// Called at the end of InitTerritoryWindow, so it runs on every setup.
    /// </summary>
    public void OccupyTerritoryHandle()
    {
        if (territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Occupation || territoryControl.CurrentTerritoryAction == TerritoryControl.TerritoryAction.Resist)
        {
            if (territoryControl.IsScuess)
            {
                // The effect appears only after a successful Occupation or Resist. It is placed at
                // HomeLand's orgPositions[1], which must exist, 10 below it on z.
                effectOccpyScuess = ResourceManager.LoadResource("PVZ/Effect/terriy_effect/ZhanLingChengGong") as GameObject;
                effectOccpyScuess.transform.parent = HomeLand.transform;
                effectOccpyScuess.transform.localScale = Vector3.one;
                effectOccpyScuess.transform.localPosition = new Vector3(HomeLand.orgPositions[1].localPosition.x,
                    HomeLand.orgPositions[1].localPosition.y,
                    HomeLand.orgPositions[1].localPosition.z-10);

            }
        }
        // Any action other than None arms the delayed banner, whether or not it succeeded.
        if (territoryControl.CurrentTerritoryAction!=TerritoryControl.TerritoryAction.None)
        {
           needShowBanner = true;

        }
        
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        // With the default 1 s delay, the banner shows on the first frame after accumulated
        // deltaTime exceeds 1.
        if (needShowBanner)
        {
            if (showBannerDelay > 0)
            {
                showBannerDelay -= Time.deltaTime;
            }
            else
            {
                needShowBanner = false;
                Destroy(effectOccpyScuess);
                ShowBannerAfterBattle(territoryControl.IsScuess);
                // Resetting to None keeps a later setup from showing the same banner again.
                territoryControl.CurrentTerritoryAction = TerritoryControl.TerritoryAction.None;
            }
        }
    }

    /// <summary>
    /// 占领空领地
    /// </summary>
    public void OccupyTheTerritory(OccupyTerritoryInfo territoryInfo,int type)
    {       
        // Saves Occupation and the target's nickname, then takes the shared challenge path.
        territoryControl.SaveInfoBeforeBattle(TerritoryControl.TerritoryAction.Occupation, territoryInfo.user_nickname);
        this.ChallengeOccupyTerritory(territoryInfo, type);
    }

    public void ChallengeOccupyTerritory(OccupyTerritoryInfo territoryInfo, int type)
    {
        Debug.LogError("------RequestOppcupyEmptyTerritory-----" + territoryInfo.occupied_user_id);
        // Nothing happens unless the control allows occupying this territory.
        if (territoryControl.CheckCanOccupyTerrtitory(territoryInfo))
        {
            // With occupied_user_id 0 the plant chooser opens with the cost and remaining
            // challenge times. Confirming a plant list sends the occupy request directly, with no
            // RequestChallengeInTerritory call. Any other value goes to
            // RequestChallengeInTerritory with type.
            if (territoryInfo.occupied_user_id == 0)
            {
                GameManager.GetInstance().BattleManager.ChoosePlantControl.OpenWindow();
                // Cleared before the chooser opens, so a cancel or a failed request leaves
                // IsScuess false.
                territoryControl.IsScuess = false;
                GameManager.GetInstance().BattleManager.ChoosePlantControl.InitChoosePlantWindowForLayoutRanks(BattleType.LingDi, territoryInfo.cost_money.ToString(),
                    territoryControl.TerritoryChallengTimes.ToString(), (orgList) =>
                    {
                        territoryControl.RequestOppcupyEmptyTerritory(territoryInfo.user_id, orgList,
                                (obj) =>
                                {
                                    territoryControl.IsScuess = true;
                                    // On success the challenge count drops by one, the chosen
                                    // organisms join the warehouse's territory list, and that land
                                    // is reloaded.
                                    territoryControl.TerritoryChallengTimes--;
                                    GameManager.GetInstance().WareHouseManager.AddOrgToTerritoryList(orgList);
                                    GoToTerritoryLand(territoryInfo.user_id);
                                }
                                ,
                                (obj) =>
                                {
                                    territoryControl.IsScuess = false;
                                });
                    }, null);
                // Cancelling the chooser clears the action, so no banner is armed later.
                GameManager.GetInstance().BattleManager.OnCancelChoosePlantlEvent = (obj) =>
                {
                    territoryControl.CurrentTerritoryAction = TerritoryControl.TerritoryAction.None;
                };
            }

            else
            {
                territoryControl.RequestChallengeInTerritory(territoryInfo, type);
            }
            
        }
    }

    /// <summary>
    /// 领地强推
    /// </summary>
    public void ForceQuitTerritory(OccupyTerritoryInfo territoryInfo)
    {
        // Warehouse tool 508 decides the path. Without a warehouse entry for it the method does
        // nothing.
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(508);
        if (myToolInfo != null)
        {
            // With at least one tool, confirming sends request type 1; on success one tool is
            // removed, challenge times drop by one, and the local player's own land reloads.
            if (myToolInfo.ToolAmount > 0)
            {
                OptionWindow optionWindow =GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                if (optionWindow != null)
                {
                    string tmpName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_ForceQuitWithBook");
                    Texture2D tex = GameManager.GetInstance().ToolManager.GetIconByToolID(myToolInfo.ToolId);
                    optionWindow.InitOptionWindow(tmpName,null,tex,false,false);
                    optionWindow.OnClickOkEvent = delegate()
                    {
                        // Only this path saves QiangTui and the nickname before the request.
                        territoryControl.SaveInfoBeforeBattle(TerritoryControl.TerritoryAction.QiangTui, territoryInfo.user_nickname);
                        territoryControl.RequestForceQuitTerritory(1, territoryInfo,
                            (obj) =>
                            {
                                territoryControl.IsScuess = true;
                                territoryControl.TerritoryChallengTimes--;
                                GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(508, 1);
                                GoToTerritoryLand(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
                            },
                            (obj) =>
                            {
                                territoryControl.IsScuess = false;
                            }
                            );

                    };
                }
               
            }
            else 
            {
                // With no tools left, RMB_count must be above 10, so exactly 10 shows the error
                // banner. Confirming sends request type 2.
                if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count > 10)
                {
                    OptionWindow optionWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                   
                    if (optionWindow != null)
                    {
                        string tmpName = GameManager.GetInstance().ToolManager.GetToolInfoByID(myToolInfo.ToolId).ToolName;
                        Texture2D tex = GameManager.GetInstance().ToolManager.GetIconByToolID(myToolInfo.ToolId);
                        string tmpString = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_CheckWhetherQuitWithGoldRoll");
                        optionWindow.InitOptionWindow(tmpString, null, tex, false, false);

                        optionWindow.OnClickOkEvent = delegate()
                        {
                            territoryControl.RequestForceQuitTerritory(2, territoryInfo,
                            (obj) =>
                            {
                                territoryControl.IsScuess = true;
                                territoryControl.TerritoryChallengTimes--;
                                // On success 10 is deducted locally, the challenge count drops by
                                // one, and the player's own land reloads.
                                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= 10;
                                GoToTerritoryLand(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
                            },
                            (obj) =>
                            {
                                territoryControl.IsScuess = false;
                            }
                            );
                        };
                    }
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_NoHaveGoldRoolForQuit"));
                }
            }
        }
    }

    public bool OpenBuyChallengeTimesWindowWithBook()
    {
        MyToolInfo mytoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(507);
       // Returns false with no message when tool 507 is missing or has zero left.
       if(mytoolInfo!=null&&mytoolInfo.ToolAmount>0)
       {
           int maxCanBuyCount = 10;
           int mostBuyCount = 0;
           // The cap of 10 limits how many times the dialog offers. Example: 7 times and 5 tools
           // gives 12 > 10, so the dialog offers 3. With 3 times and 4 tools it offers all 4. At
           // 10 times the check below fails and shows the full banner.
           if(maxCanBuyCount<(territoryControl.TerritoryChallengTimes + mytoolInfo.ToolAmount))
           {
               mostBuyCount = maxCanBuyCount - territoryControl.TerritoryChallengTimes;
           }
           else
           {
               mostBuyCount = mytoolInfo.ToolAmount;
           }
           if ((maxCanBuyCount > territoryControl.TerritoryChallengTimes )&&mostBuyCount>=0)
           {
               OptionDialogWindow optionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
               if (optionDialogWindow != null)
               {
                   string tmpName = GameManager.GetInstance().ToolManager.GetToolInfoByID(507).ToolName;
                   Texture2D tex = GameManager.GetInstance().ToolManager.GetIconByToolID(507);
                   Debug.LogError("the tex is =================" + tex.name);
                   optionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing, tmpName, mostBuyCount, 1, 1, MoneyType.GoldRoll, 0, tex);
                   // The handler is added with +=. On success count tools are removed and count is
                   // added to the challenge times.
                   optionDialogWindow.OnClickSureEvent += (count) =>
                   {
                       territoryControl.RequestAddChallengeTimes(count,
                           (obj) =>
                           {
                               GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(507, count);
                               territoryControl.TerritoryChallengTimes += count;

                           });
                   };
               }
               return true;
           }
           else
           {
               GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window121"));
               return false;
           }           
       }
       return false;
    }

    public bool OpenBuyChallengeTimesWindowWithGoldRoll()
    {
        int gold = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count;
        int perPrice = 10;
        // Price is 10 per time, and below 10 RMB_count shows an error banner. Example: 35 gives 3
        // affordable; with 8 times already, 8 + 3 = 11 > 10, so the dialog offers 2.
        if((gold/perPrice)>0)
        {
            int maxCanBuyCount = 10;
            int mostBuyCount = (gold / perPrice);
            if (maxCanBuyCount < (territoryControl.TerritoryChallengTimes + mostBuyCount))
            {
                mostBuyCount = maxCanBuyCount - territoryControl.TerritoryChallengTimes;
            }
            // At 10 or more times the dialog is not opened and a full banner shows. Otherwise true
            // is returned once opening the dialog was tried.
            if ((maxCanBuyCount > territoryControl.TerritoryChallengTimes )&&mostBuyCount>=0)
            {
                OptionDialogWindow optionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
                if (optionDialogWindow != null)
                {
                    Debug.LogError("maxCanBuyCount:" + maxCanBuyCount + "  ");
                    string tmpName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengeTimes");
                    Texture2D tex = GameManager.GetInstance().ToolManager.GetIconByToolID(507);
                    Debug.LogError("the tex is =================" + tex.name);
                    optionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, tmpName, mostBuyCount, 1, 1, MoneyType.GoldRoll, perPrice, tex);
                    optionDialogWindow.OnClickSureEvent = (count) =>
                    {
                        GameManager.GetInstance().PlayerManager.BuyChallengeTimes(ChallengeTimesType.Territory,count,
                            (obj) =>
                            {
                                // count * 10 is deducted locally and count added to the challenge
                                // times only after the request succeeds; failure does nothing.
                                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * perPrice;
                                territoryControl.TerritoryChallengTimes += count;
                            },
                            (obj) =>
                            {
                            });
                    };
                }
                return true;
            }
            else
            {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window121"));
                return false;
            }

            
        }
        else
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_NoHaveGoldRollForChallenge"));
            return false;
        }
    }

   /// <summary>
   /// 获取并进入玩家的领地
   /// </summary>
   /// <param name="playerId"></param>
    public void GoToTerritoryLand(int playerId)
    {
        // currentTerritoryPlayerId changes only when the data arrives, and the data then goes to
        // the control's OpenTerritoryWindow.
        territoryControl.RequestGetPlayerTerritoryInfo(playerId,
           (obj) =>
           {
               this.currentTerritoryPlayerId = playerId;
               territoryControl.OpenTerritoryWindow(obj as TerritoryData, this.currentTerritoryPlayerId);
           });
    }

    public GameObject AddFunctionButton(string gameobjectName, string buttonName, Vector3 showPosition, Transform parentTransform)
    {
        
        // The clone is created at the world position showPosition. Assigning its parent later
        // keeps that world position, so only the z shift below is local.
        GameObject newFunctionButton = GameObject.Instantiate(functionButtonTemplate, showPosition, new Quaternion(0, 0, 0, 0)) as GameObject;
        if (functionButtons == null)
        {
            functionButtons = new List<GameObject>();

        }
       
        newFunctionButton.SetActive(true);
       
        functionButtons.Add(newFunctionButton);
        newFunctionButton.name = gameobjectName;
        newFunctionButton.transform.parent = parentTransform;
        newFunctionButton.transform.localScale = Vector3.one;
        // Pushes the button 80 local units back on z.
        newFunctionButton.transform.localPosition -= new Vector3(0, 0, 80);

        // buttonName must exist both as a background sprite name and as a "@Territory_" language
        // key.
        UnityUtilty.GetNGUIPart<UISprite>(newFunctionButton.transform, "background").spriteName = buttonName;
        newFunctionButton.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_" + buttonName);

        if (ClearFuntionButtonCol != null)
        {
			// The collider covers the screen and moves to the button's z.
			ClearFuntionButtonCol.size = new Vector3(Screen.width, Screen.height);
            Vector3 tmpVec3 = UnityUtilty.ChangeVector3(ClearFuntionButtonCol.transform.position, VectorPart.Z,showPosition.z);
            ClearFuntionButtonCol.transform.position = tmpVec3;
            
        }
        return newFunctionButton;
    }

    public void ClearFunctionButtons()
    {
        Debug.LogError("clear.......");
        // Before the first AddFunctionButton this does nothing, not even the sound. After that it
        // plays the sound even when the list is already empty.
        if (functionButtons != null)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            foreach (var b in functionButtons)
            {
                Destroy(b);
            }
            functionButtons.Clear();
            // A zero size collapses the full-screen collider until the next button is added.
            ClearFuntionButtonCol.size = Vector3.zero;
        }

    }
}
