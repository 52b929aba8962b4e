/*
 * Drives the game's main screen. It lays out and layers the scrolling background panels, shows or
 * hides the top-bar activity buttons and their bubbles from server state, and sends each button
 * click, matched by GameObject name, to a window controller fetched from GameManager.
 * InitMainWindow must run first: it stores the MainWindowControl that click handling uses and
 * fires the startup network requests, whose replies come back through InitActivityState,
 * GetHasFree and ShowExistNewTaskInfo. Start then resets the panels, hooks press tinting and shows
 * the cross-server tip, and each later re-enable repeats Reset and the render-queue pass after a
 * short delay. Many animations are iTween value tweens whose callbacks are named by string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainWindow : NGUI_windowBase
{
    /// <summary>
    /// Set true only in Start, so DoEnable skips its delayed Reset and render-queue pass on the
    /// first enable and runs them on every later one.
    /// </summary>
    bool loaded = false;

    public Transform firstflush;
    public Transform activeness;
    public Transform treasureChests;
	public Transform turntable;
	public Transform shop;
	public Transform wareHouse;
	public Transform team;
	public Transform intensify;
	public Transform groupbuy;
    public Transform mysticalStore;

	public Transform task;
	public Transform chat;
	public UITexture platicon;
	
	
	public Transform mine;
	public Transform hunting;
	public Transform compound;
	public Transform duplicate;
	public Transform territory;
	public Transform arena;
	public Transform rank;
	public Transform worldTree;
    public Transform crossServerIcon;
	
	public UIGrid FunctionButtonRoot;
	public UIGrid MoreButtonRoot;
	public UIButton Button_More;
	
	/// <summary>
	/// Whether the bottom bar currently shows the "more" grid (true) or the function grid (false);
	/// flipped at the start of each MoreButtonHandle call.
	/// </summary>
	private bool IsClickButtonMore=false;
	/// <summary>
	/// Resting local position of the bottom bar, recorded when the "more" grid is first opened;
	/// each bounce animation returns the bar here.
	/// </summary>
	private Vector3 oldPos;
	/// <summary>
	/// Guards the bottom-bar bounce: set in MoreButtonHandle and cleared only in onMoveUpFinish, so
	/// clicks during the 0.4 s down-and-up animation are ignored.
	/// </summary>
	private bool isMove=false;
	
	/// <summary>
	/// Parent of FunctionButtonRoot, assigned on the first open of the "more" grid. Because the
	/// first click always flips IsClickButtonMore to true, it is set before any close path reads
	/// it.
	/// </summary>
	private GameObject bottomRootGo;
	
	
	public UISprite BottomBg;

    public Transform AirBallon;

	public Transform garden;
	public Transform platiocn;
	public Transform expand;

	[HideInInspector]
	public TaskWindowControl taskwinControl=null;
	[HideInInspector]
	public TitleWindowControl titlewinControl=null;
    [HideInInspector]
    public NewPlayerControl newplayerContol = null;
	
	public UIPanel MontainPanel;
	public UIPanel LandPanel;
	public UIPanel CloudPanel;
	
	private MainWindowControl mainControl;
	
	
	
	public GameObject groupbuyCan;
	
	public UIScrollBar scrollBar;
	
	/// <summary>
	/// Cached in CheckShowMysteryStore; once non-null, DoUpdate refreshes the mystical store
	/// countdown every frame.
	/// </summary>
	private MysticalStoreControl mysticalCon;
	
	public UIGrid topBtnGrid;
	public NGUI_buttonBase IntensifyButton;

    /// <summary>
    /// Last activity state passed to InitActivityState; RequestOpenWheelWindow reads its
    /// wheeldialtime to decide whether the wheel can open.
    /// </summary>
    private FellowshipActivitiesState activitesState;

    /// <summary>
    /// Set when the cross-server tip coroutine starts; Start shows a tip only while this is false.
    /// </summary>
    bool IsTalked = false;
    public bool IsHavedSign = false;
    public GameObject SignButton;
	
	public GameObject TaskPoint;

    public GameObject activitesPaoPao;
    public GameObject firstChargePaoPao;
    public GameObject wheelWindowPaoPao;

    /// <summary>
    /// A has_free of exactly 1 shows the wheel bubble; any other value hides it.
    /// </summary>
    public void GetHasFree(WheelDataClass.DialInfoInfo dialInfo)
    {
        if (dialInfo.has_free == 1)
        {
            wheelWindowPaoPao.gameObject.SetActive(true);
        }
        else
        {
            wheelWindowPaoPao.gameObject.SetActive(false);
        }
    }


	 /// <summary>
	 /// Copied from InitMainWindow; when true, the render-queue pass runs 0.5 s after the opening
	 /// animation completes.
	 /// </summary>
	 private bool needSetRenderQueue=false;
	public override void OnStartAnimComplete ()
	{
		base.OnStartAnimComplete ();

		if(needSetRenderQueue)
		{
			// Invoke calls the method by its string name, so renaming SetMainRenderQueue silently
			// stops this call.
			Invoke("SetMainRenderQueue",0.5f);
		}
	}

	/// <summary>
	/// Applies one layered ordering. With base 2500, StartRenderQueue gives sky background 2470,
	/// mountain 2481, ground 2492 and other UI 2500; bone animations get 2497 and particles 2999.
	/// The result is sky &lt; mountain &lt; ground &lt; animations &lt; UI &lt; particles.
	/// </summary>
	public void SetMainRenderQueue()
	{
		StartRenderQueue (2500);
		SetPaticleRenderQueue (2999);
		SetAnimationRenderQueue (2497);
	}

    /// <param name="showExistNewTask">该值表示有为完成的任务， true小红点显示，false不显示</param>
    public void ShowExistNewTaskInfo(bool showExistNewTask)
    {
        // Maps the flag onto EnabelTaskPoint's codes: 1 shows the red dot, 2 hides it.
        if (showExistNewTask)
        {
            EnabelTaskPoint(1);
        }
        else
        {
            EnabelTaskPoint(2);
        }
    }


	/// <summary>
	/// Type 1 shows TaskPoint and type 2 hides it; any other value does nothing. The activeSelf
	/// checks skip SetActive calls that would not change anything.
	/// </summary>
	public void EnabelTaskPoint(int type)
	{
        switch (type)
        {
            case 1:
                if (!TaskPoint.activeSelf)
                {
                    TaskPoint.SetActive(true);
                }
                break;
            case 2:
                if (TaskPoint.activeSelf)
                {
                    TaskPoint.SetActive(false);
                }
                break;
        }
	}

	void SetAnimationRenderQueue(int renderQueue)
	{
		// Reading Renderer.material gives this renderer its own material instance, so the queue
		// change reaches only the first skinned mesh under AirBallon and under territory, not the
		// shared asset.
		AirBallon.GetComponentInChildren<SkinnedMeshRenderer> ().material.renderQueue=renderQueue;
		territory.GetComponentInChildren<SkinnedMeshRenderer> ().material.renderQueue=renderQueue;
	}
	
	/// <summary>
	/// Changes only draw calls built from the "[MapBgAtlas]" atlas and always writes
	/// renderer.material, whatever the clipping.
	/// </summary>
	void SetPanelRender(UIPanel panel,int renderQueue)
	{
		for (int i = 0; i < panel.drawCalls.size; i++)
		{
			if (panel.drawCalls[i].name.Contains ("[MapBgAtlas]") == true)
			{
				panel.drawCalls [i].renderer.material.renderQueue = renderQueue;
			}
		}
	}

    void StartRenderQueue(int renderQueue)
    {
		// Walks every UIPanel under this window. The four named HUD panels are skipped entirely,
		// so their draw calls keep whatever queue they had.
		UIPanel[] panelArray=base.gameObject.GetComponentsInChildren<UIPanel>();

		foreach(UIPanel panel in panelArray)
		{
			if(panel.name!="Panel_TopLeft"
               && panel.name!= "Panel_Bottom"
			   && panel.name!="BottomLeft"
               && panel.name != "BottomBtnRight")
			{
				for (int i = 0; i < panel.drawCalls.size; i++)
				{
					// Font draw calls are never touched, in any panel.
					if (panel.drawCalls [i].name.Contains ("Font") == true)
					{
						continue;
					}

                    // Background-atlas draw calls are staggered below the base so the three layers
                    // sort back to front. For 2500 that gives Panel_Sky 2470, Panel_Mountain 2481
                    // and GroundRoot 2492. A background draw call in any other panel matches none
                    // of the three branches and is left as it is.
                    if (panel.drawCalls[i].name.Contains("[MapBgAtlas]"))
					{
						if (panel.name == "Panel_Sky")
						{
							// Clipped draw calls render with ClippedMaterial rather than the
							// renderer's material, so the queue must be written to whichever one
							// is in use.
							if(panel.drawCalls[i].isClipped)
							{
								panel.drawCalls[i].ClippedMaterial.renderQueue = renderQueue-30;
							}
							else
							{
								panel.drawCalls [i].renderer.material.renderQueue = renderQueue-30;
							}
						}
						else if (panel.name == "Panel_Mountain")
						{
							if(panel.drawCalls[i].isClipped)
							{
								panel.drawCalls[i].ClippedMaterial.renderQueue = renderQueue-19;
							}
							else
							{
								panel.drawCalls [i].renderer.material.renderQueue = renderQueue-19;
							}
						}
                       else if(panel.name == "GroundRoot")
                       {
                           if (panel.drawCalls[i].isClipped)
                           {
                               panel.drawCalls[i].ClippedMaterial.renderQueue = renderQueue - 8;
                           }
                           else
                           {
                               panel.drawCalls[i].renderer.material.renderQueue = renderQueue - 8;
                           }
                       }
						
					} 
					else
					{
						// Every non-font, non-background draw call in the remaining panels gets
						// the base queue itself.
						if(panel.drawCalls[i].isClipped)
						{
							panel.drawCalls[i].ClippedMaterial.renderQueue = renderQueue;
						}
						else
						{
							panel.drawCalls [i].renderer.material.renderQueue = renderQueue;
						}

					}
				}
			}
		}
    }

    public void SetPaticleRenderQueue(int renderQueue)
    {
		// Hands the queue to each ChangeParticleRenderQueue component under this window; what each
		// does with it is up to that component.
		ChangeParticleRenderQueue[] objList=base.gameObject.GetComponentsInChildren<ChangeParticleRenderQueue>();

		foreach(ChangeParticleRenderQueue obj in objList)
		{
			obj.ChangeRenderQueue(renderQueue);
		}
    }
	
	/// <summary>
	/// NGUI clipRange is (centre x, centre y, width, height). The vertical centre is zeroed, the x
	/// centre is kept, and the size is scaled by the screen factors: a 960-wide clip with
	/// ScreenScaleX 1.5 becomes 1440.
	/// </summary>
	void InitPanel(UIPanel panel)
	{
		Vector4 v=panel.clipRange;
		
		v.y=0;
		v.z*=GameManager.GetInstance().NGUIManager.ScreenScaleX;
		v.w*=GameManager.GetInstance().NGUIManager.ScreenScaleY;
		
		panel.clipRange=v;
	}
	
	/// <summary>
	/// Called once from InitMainWindow. Running it again would scale the clip sizes a second time.
	/// </summary>
	void InitPal()
	{
		InitPanel(MontainPanel);
		InitPanel(CloudPanel);
		InitPanel(LandPanel);
	}

    void OnMoveRightFinish()
    {
        // Runs as the oncomplete of MoveMainScreenToRight; after the screen has slid right, garden
        // stops accepting drags that would scroll the panel.
        garden.GetComponent<UIDragPanelContents>().enabled = false;
    }


    public void MoveMainScreenToRight()
    {
       // Tweens a float from 0 to 1 over one second; iTween calls OnScrollScreenUpdate with each
       // value, and that method drives the shared scrollbar and so all panels bound to it.
       iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"onupdate","OnScrollScreenUpdate","time",1.0f,"oncomplete","OnMoveRightFinish"));
    }


    public void MoveMainScreenToLeft(float moveTime)
    {
        // The reverse slide from 1 to 0. It sets no completion callback, so the drag contents that
        // OnMoveRightFinish disabled stay disabled.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "OnScrollScreenUpdate", "time", moveTime));
    }

	
	void OnScrollScreenUpdate(float value)
	{
		scrollBar.scrollValue = value;
	}

    IEnumerator ServerBattleTalk(string str)
    {
        Debug.Log("执行");
        IsTalked = true;
        // Expects a child named "TalkTips" holding a UILabel under crossServerIcon; FindChild
        // returns null if the child is renamed.
        GameObject go = crossServerIcon.gameObject.transform.FindChild("TalkTips").gameObject;
        go.SetActive(true);
        string talk = GameManager.GetInstance().LanguageManager.GetLanguageByName(str);
        go.GetComponentInChildren<UILabel>().text = talk;
        // The tip stays visible for ten seconds and is then hidden. If the object is disabled
        // first, the coroutine stops and the tip is not hidden by this code.
        yield return new WaitForSeconds(10);
        go.SetActive(false);
    }
	
	protected override void Start ()
	{
		base.Start ();
		
		// Marks the first Start done so later OnEnable passes in DoEnable perform the delayed
		// reset.
		loaded=true;

		Reset ();

		OnPressChangeColor();

        // Runs after Reset so that any web page it opens appears over a main screen that has
        // already been laid out.
        CheckOpenPageActivity();

        //服务器战斗入口状态显示
 
        if (!IsTalked)
        {
            // Server battle status 1, 6 and 4 each show a different localized tip. Status 5 swaps
            // the icon's Animation child for its Background child. Any other value leaves the icon
            // unchanged.
            if (GameManager.GetInstance().PlayerManager.playerInfo.serverbattle_status == 1)
            {
                StartCoroutine(ServerBattleTalk("@windowMain_1"));
            }
            else if (GameManager.GetInstance().PlayerManager.playerInfo.serverbattle_status == 6)
            {
                StartCoroutine(ServerBattleTalk("@windowMain_2"));
            }
            else if (GameManager.GetInstance().PlayerManager.playerInfo.serverbattle_status == 4)
            {
                StartCoroutine(ServerBattleTalk("@windowMain_3"));
            }
            else if (GameManager.GetInstance().PlayerManager.playerInfo.serverbattle_status == 5)
            {
                crossServerIcon.gameObject.transform.FindChild("Animation").gameObject.SetActive(false);
                crossServerIcon.gameObject.transform.FindChild("Background").gameObject.SetActive(true);
            }
        }

	}

    void CheckOpenPageActivity()
    {
        // Only a player with is_new of 0 sees the banner page. In every case the flag is then set
        // and the settings saved, so the next call skips this block until GameSettingManager
        // reports the flag unset.
        if (!GameManager.GetInstance().GameSettingManager.GetGameOpenPageActivityTodayState())
        {
            if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 0)
            {
                Android_SDK_Manager.ShowWebPage(GameManager.GetInstance().PlayerManager.playerInfo.banner, (int)WEB_TYPE.WEB_ACTIVITY);
            }
        
            GameManager.GetInstance().GameSettingManager.SetGameOpenPageActivityTodayState(true);
            GameManager.GetInstance().GameSettingManager.SetGameLastLoginTime();
            GameManager.GetInstance().GameSettingManager.SaveGameSetting();
        }
        else
        {

        }
    }
	
	/// <summary>
	/// Puts all three parallax panels back at their origin. It keeps each clip size, zeroes the
	/// clip centre and local position, and then refreshes the scrollbars.
	/// </summary>
	void Reset()
    {
		// Pulls each draggable panel back inside its bounds at once, before its offsets are zeroed
		// below.
		LandPanel.GetComponent<UIDraggablePanel> ().RestrictWithinBounds (true);
		CloudPanel.GetComponent<UIDraggablePanel> ().RestrictWithinBounds (true);
		MontainPanel.GetComponent<UIDraggablePanel> ().RestrictWithinBounds (true);
		
		LandPanel.clipRange = new Vector4 (0, 0, LandPanel.clipRange.z, LandPanel.clipRange.w);
		LandPanel.transform.localPosition = Vector3.zero;
		CloudPanel.clipRange = new Vector4 (0, 0, CloudPanel.clipRange.z, CloudPanel.clipRange.w);
		CloudPanel.transform.localPosition = Vector3.zero;

		MontainPanel.clipRange = new Vector4 (0, 0, MontainPanel.clipRange.z, MontainPanel.clipRange.w);
		MontainPanel.transform.localPosition = Vector3.zero;
		
		LandPanel.GetComponent<UIDraggablePanel> ().UpdateScrollbars (true);
		MontainPanel.GetComponent<UIDraggablePanel> ().UpdateScrollbars (true);
		CloudPanel.GetComponent<UIDraggablePanel> ().UpdateScrollbars (true);


        // The zero is written first, and the tween then runs the value from 1 to 0 over 0.2 s, so
        // the screen ends at its left edge.
        scrollBar.scrollValue = 0;
        MoveMainScreenToLeft(0.2f);

    }

	/// <summary>
	/// Must be called before the window handles clicks: mainControl, stored here, is used by
	/// several button cases and by RequestSignUpInfo.
	/// </summary>
	public void InitMainWindow(MainWindowControl mainWinControl,bool needSetRender)
	{
		needSetRenderQueue=needSetRender;

		mainControl = mainWinControl;

		
		// The panel clip sizes are scaled here, before Start's Reset, which keeps the scaled sizes
		// when it zeroes the offsets.
		InitPal();
		
		SetPlatformIcon();
		
        OnOpenMainWindowNetRequest();

        // Hides the dot first, then shows it only if TaskManager already reports a new task; the
        // later task reply can still change it through ShowExistNewTaskInfo.
        EnabelTaskPoint(2);
        if (GameManager.GetInstance().TaskManager.IsExistNewTask())
        {
            EnabelTaskPoint(1);
        }
		
		//检测新手引导是否已经全部跳过
		if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
		{				
			//Create NotifyMessage
			NGUIMessage msg = new NGUIMessage();
			// For a player whose is_new is 1, the Intensify button travels with a WIN_OPEN message
			// so a listener can act on it. For any other player the field is cleared, so nothing
			// keeps a reference to the button.
			msg.ExtralMessage = IntensifyButton;
			msg.SourceWindowName = "MainWindow";
			msg.windowMessageType = message_type.WIN_OPEN;
			GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
		}
		else
		{
			IntensifyButton = null;
		}
	}

    private void RequestWheelInfo()
    {
        WheelWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl("WheelWindowControl") as WheelWindowControl;
        if (ctrl != null)
        {
            // The wheel controller is given state 2 when only its info is fetched here, and 1 in
            // RequestOpenWheelWindow before its window opens.
            ctrl.stateOpen = 2;
            ctrl.CreateRequestGetLotteryInfo();
        }
    }

    private void RequestSignUpInfo()
    {
        SignCtrl signctrl=GameManager.GetInstance().UIControlManager.GetControl("SignCtrl") as SignCtrl;
        MainWindowControl mainctrl = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
        // Sends the sign request only when mainControl has not already sent one, and marks on the
        // controller that it came from the main window.
        if (!mainControl.IsSendSign)
        {
            mainctrl.IsFormMainSign = true;
            signctrl.CreatePlayerSignDataRequest();
        }
        // Both callbacks are assigned with =, so each call replaces any handler set before. The
        // "point" dot is hidden when signing finishes unless the sign window is open, and shown
        // when the sign data arrives while the main window exists.
        mainctrl.OnSetSignFinish = () =>
            {
                 if(signctrl.signwin!=null)
                   return;
                SignButton.transform.FindChild("point").gameObject.SetActive(false);
            };

        mainctrl.OnGetSignDateFinish = (obj) =>
        {
            if (mainctrl.mainwin != null)
                SignButton.transform.FindChild("point").gameObject.SetActive(true);
        };
    }

    void OnOpenMainWindowNetRequest()
    {
        // Every startup request is issued between CleanNetNodeList and BeginNetNodeList, so a new
        // request made on opening belongs between these two calls.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

        GameManager.GetInstance().FellowshipMananger.GetActivitiesState(0);

        CheckShowMysteryStore();

		RequestSignUpInfo();


        //请求大转盘信息
        RequestWheelInfo();

         //检测当前任务信息
		GameManager.GetInstance().TaskManager.CreateGetAllTaskDataRequestNode();

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    //显示活动界面，以及活动属性
    public void InitActivityState(FellowshipActivitiesState getActivityState)
    {
        // Stored even when null; in that case RequestOpenWheelWindow shows the wheel tip banner
        // instead of opening the wheel.
        activitesState = getActivityState;

        if (getActivityState != null)
        {
            // The turntable button shows only when wheeldialtime exists and its can value is above
            // 0. Each hiding path calls repostionTopbtn so the grid closes the gap.
            if (getActivityState.wheeldialtime == null)
            {
                turntable.gameObject.SetActive(false);
                repostionTopbtn();
            }
            else
            {
                if (getActivityState.wheeldialtime.can > 0)
                {
                    turntable.gameObject.SetActive(true);
					repostionTopbtn();
                }
                else
                {
                    turntable.gameObject.SetActive(false);
					repostionTopbtn();
                }
            }
            if (getActivityState.groupbuy == null)
            {
                groupbuy.gameObject.SetActive(false);
				repostionTopbtn();
            }
            else
            {
                // The group-buy button shows whenever the entry exists; its groupbuyCan marker
                // shows only for can == 1.
                if (getActivityState.groupbuy.can == 1)
                {
                    groupbuyCan.gameObject.SetActive(true);
				}
                else
                {
                    groupbuyCan.gameObject.SetActive(false);
				}
                groupbuy.gameObject.SetActive(true);
				
            }
            //拟合第一次充值类型按钮开关控制
            if (getActivityState.first == null || getActivityState.first.can == 2)
            {
                firstflush.gameObject.SetActive(false);
               repostionTopbtn();
            }
            else
            {
                if (getActivityState.first.can == 1)
                {
                    firstChargePaoPao.gameObject.SetActive(true);
                }
                else
                {
                    firstChargePaoPao.gameObject.SetActive(false);
                }
            }

            // The activities bubble shows if any one of these eight entries is present with can ==
            // 1. A null entry counts as not available.
            if ((getActivityState.leiji != null && getActivityState.leiji.can == 1)
                    || (getActivityState.libao != null && getActivityState.libao.can == 1)
                    || (getActivityState.paiming != null && getActivityState.paiming.can == 1)
                    || (getActivityState.songli != null && getActivityState.songli.can == 1)
                    || (getActivityState.xianshileiji != null && getActivityState.xianshileiji.can == 1)
                    || (getActivityState.area != null && getActivityState.area.can == 1)
                    || (getActivityState.invite != null && getActivityState.invite.can == 1)
                    || (getActivityState.cus != null && getActivityState.cus.can == 1)
                    )
            {
                activitesPaoPao.gameObject.SetActive(true);
            }
            else
            {
                activitesPaoPao.gameObject.SetActive(false);
            }
        }
        else 
        {
            Debug.LogError("fellowshipCon.getActivityData没有实例化！");
        }

    }

    private void SetPlatformIcon()
    {
        // Builds a resource path from the platform enum name, for example
        // "PVZ/Texture/PlateIcon/UC_ico". If there is no such texture, the icon's parent is hidden
        // rather than left blank.
        Texture2D texture2D = ResourceManager.LoadResource("PVZ/Texture/PlateIcon/" + GameManager.GetInstance().PlateForm.ToString() + "_ico") as Texture2D;
        if (texture2D != null)
        {
            platicon.mainTexture = texture2D;
        }
        else
        {
            platicon.transform.parent.gameObject.SetActive(false);
        }
    }

    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    
    /// <summary>
    /// Dispatches on the exact GameObject name, including the numeric prefixes such as
    /// "1Button_Fellowship", so renaming a button in the scene silently breaks its case. The base
    /// handler runs first for every click.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        Debug.LogError("button :"+button.name);
        base.ButtonEventBase(button);

        switch (button.name)
        {
            case "Button_Task":
                addSoundForBtn();
				mainControl.ShowTaskWindow();

                break;
            // This name is matched but does nothing beyond the base handler.
            case "Commpund":
                break;
            // Level-gated cases call no addSoundForBtn here because their handlers pick
            // "button_low" or "button_normal" themselves.
            case "Button_KuangDong":
				{
                JewelMineHandle();
				}
                break;
            case "PlatformIcon":
                addSoundForBtn();
                PlatformButtonHandle();
                break;

            case "Button_ShouLieChang":
                 addSoundForBtn();
                 CaveHandle();

                break;

            case "Button_ShiJieShu":
                {
                BigTreeHandle();
                }

                break;

            case "Button_Shop":
                 addSoundForBtn();
                 ShopHandle();

                break;
            case "Button_LingDi":
				{
                TerritoryHandel();
				}
                break;
            case "1Button_Fellowship":
                 addSoundForBtn();
                 FellowshipHandle();
                break;
            case "Button_Store":
                addSoundForBtn();
				mainControl.ShowWareHouseWindow();
                break;
            case "Button_Intensify":
                 addSoundForBtn();
				 
				mainControl.ShowStrenthFaWindow();

                break;

            case "Button_PaiHangBang":
                {
                OpenFightRankWindow();
                }
                break;
            case "Button_More":
                addSoundForBtn();
                MoreButtonHandle(button);
                break;

            case "Button_FuBen":
                {
                FuBenHandle();
                }
                break;

            case "Button_JingJiChang":
                ArenaButtonHandle();
                break;

            case "Button_Friends":
                addSoundForBtn();
                FriendsHandle();
                break;
            case "Button_Atlas":
                 addSoundForBtn();
                 PictureHandle();

                break;
            case "Button_SystemSetting":
                addSoundForBtn();
                SystemSetHandle();
                break;

            case "Button_Genius":
				{
				addSoundForBtn();
				mainControl.ShowPlantGeniusWindow();
                }
                break;
            // Clears IsFormMainSign before opening, so a sign window opened by hand is not treated
            // as the automatic one from RequestSignUpInfo.
            case "2Button_Sign":
                {
                addSoundForBtn();
                MainWindowControl mainWinCtrl = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
                mainWinCtrl.IsFormMainSign = false;
                SignCtrl signCtrl = GameManager.GetInstance().UIControlManager.GetControl("SignCtrl") as SignCtrl;
                signCtrl.OpenWindow();
                }
                break;
            case "Button_KuaFuZhan":
                {
                addSoundForBtn();
				CrossServerHandle();
				}
                break;
            case "Button_HuaYuan":
				{
                addSoundForBtn();
                GardenHandle();
				}
                break;
            case "5Button_FirstCharge":
                {
                addSoundForBtn();
                FirstChargeHandle();
                }
                break;
			
			case "4Button_GroupBuy":
				{
                addSoundForBtn();
                GroupBuyHandle();
                
               }
                break;
				case "Button_AirBallon":
					{
					addSoundForBtn();
                        Android_SDK_Manager.ShowWebPage(GameManager.GetInstance().PlayerManager.playerInfo.banner, (int)WEB_TYPE.WEB_ACTIVITY);
				}
					break;
			case "3Button_TurnTable":
                {
                addSoundForBtn();
                RequestOpenWheelWindow();
                 }
				 break;
            // The generic "Button" toggles the right-bottom strip, choosing the direction from
            // isHide.
            case "Button":
                addSoundForBtn();
                if(!isHide)
                {
                    HideBottomButtons();
                }
                else
                {
                    ShowBottomButtons();
                }
                break;
            case "6Button_Cat":
                addSoundForBtn();
                MysticalStoreHandle();
                break;

        }
    }

    public GameObject RightBottomButtons;
    bool isHide = false;
    public GameObject Direction;

    private void ShowBottomButtons()
    {
        if (RightBottomButtons != null)
        {
            // Both directions tween the strip's x from where it is now, to 13 when shown or 690
            // when hidden, through MoveRightUpdate. Both share OnFinishHideBottom, which flips
            // isHide, so starting at the current x keeps a click during a slide from jumping.
            iTween.ValueTo(this.gameObject, iTween.Hash("onupdate", "MoveRightUpdate", "from", RightBottomButtons.transform.localPosition.x, "to", 13, "oncomplete", "OnFinishHideBottom", "time", 0.3f, "easytype", iTween.EaseType.easeInExpo));
        }

    }

    private void HideBottomButtons()
    {
        if (RightBottomButtons != null)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("onupdate", "MoveRightUpdate", "from", RightBottomButtons.transform.localPosition.x, "to", 690, "oncomplete", "OnFinishHideBottom", "time", 0.3f, "easytype", iTween.EaseType.easeInExpo));
        }
    }
    private void MoveRightUpdate(float x)
    {
        // Only x changes; y and z are kept from the current position on every frame.
        RightBottomButtons.transform.localPosition = new Vector3(x, RightBottomButtons.transform.localPosition.y, RightBottomButtons.transform.localPosition.z);
    }

    private void OnFinishHideBottom()
    {
        // Flips the state the tween just finished and turns the Direction arrow 180° when hidden
        // or back to 0° when shown.
        if (!isHide)
        {
            isHide = true;
            Direction.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            isHide = false;
            Direction.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

	/// <summary>
	/// Runs at the bottom of the bounce. It swaps the visible grid and the background width (555
	/// for "more", 675 for functions), then tweens the bar back to oldPos, and onMoveUpFinish ends
	/// the move.
	/// </summary>
	private void onMoveDownFinish()
    {
		if(IsClickButtonMore==true)
		{
			 BottomBg.transform.localScale = new Vector3(555, BottomBg.transform.localScale.y, BottomBg.transform.localScale.z);
			
			MoreButtonRoot.gameObject.SetActive(true);
	        // Asks the newly shown "more" grid to lay out its children again.
	        MoreButtonRoot.repositionNow = true;
			FunctionButtonRoot.gameObject.SetActive(false);
		}
		else
		{
			 BottomBg.transform.localScale = new Vector3(675, BottomBg.transform.localScale.y, BottomBg.transform.localScale.z);
			
		    FunctionButtonRoot.gameObject.SetActive(true);
            
			MoreButtonRoot.gameObject.SetActive(false);
		}
		
		
        iTween.ValueTo(this.gameObject, iTween.Hash("from", bottomRootGo.transform.localPosition, "to", oldPos, "onupdate", "movePosition", "oncompletetarget", this.gameObject, "easetype", "easeOutBounce", "oncomplete", "onMoveUpFinish", "time", 0.2f));

    }
	
	private void onMoveUpFinish()
	{
		isMove=false;
	}
	
    private void movePosition(Vector3 vec)
    {
		bottomRootGo.transform.localPosition = vec;
    }

	private void MoreButtonHandle(GameObject button)
	{
		// Drops clicks while a bounce is in progress, so one animation runs at a time and oldPos
		// is never re-recorded mid-move.
		if(isMove==true)
		{
			return;
		}
		
		isMove=true;
		IsClickButtonMore=!IsClickButtonMore;

		if(IsClickButtonMore==true)
		{
			bottomRootGo=FunctionButtonRoot.transform.parent.gameObject;
			oldPos=bottomRootGo.transform.localPosition;
			
			// Both branches drop the bar to y = -110 and finish in onMoveDownFinish, where the
			// grid swap happens out of view.
			Vector3 newPos=new Vector3(oldPos.x,-110,oldPos.z);
			
	        iTween.ValueTo(this.gameObject, iTween.Hash("from", oldPos, "to", newPos, "onupdate", "movePosition", "oncompletetarget", this.gameObject, "easetype", "easeOutBounce", "oncomplete", "onMoveDownFinish", "time", 0.2f));
	        
		}
		else
		{
			
			Vector3 newPos=new Vector3(oldPos.x,-110,oldPos.z);
			
	        iTween.ValueTo(this.gameObject, iTween.Hash("from", oldPos, "to", newPos, "onupdate", "movePosition", "oncompletetarget", this.gameObject, "easetype", "easeOutBounce", "oncomplete", "onMoveDownFinish", "time", 0.2f));
	        
		}
    }

    protected void RequestOpenWheelWindow()
	{
        // The wheel opens only when the stored activity state reports wheeldialtime.can above 0; a
        // missing state or entry shows the @WheelTips1 banner instead.
        if (activitesState != null && activitesState.wheeldialtime != null && activitesState.wheeldialtime.can > 0)
        {
            WheelWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<WheelWindowControl>() as WheelWindowControl;
            if (ctrl != null)
            {
                ctrl.stateOpen = 1;
                ctrl.OpenWindow();
            }
        }
        else
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@WheelTips1"));
        }
	}
	
	private void GroupBuyHandle()
	{
		GroupBuyControl groupbuyWin=GameManager.GetInstance().UIControlManager.GetControl<GroupBuyControl>() as GroupBuyControl;
        if (groupbuyWin != null)
        {
            groupbuyWin.OpenWindow();
        }
	}
	
	private void FirstChargeHandle()
	{
		FirstChargeControl firstChargeWin=GameManager.GetInstance().UIControlManager.GetControl<FirstChargeControl>() as FirstChargeControl;
        if (firstChargeWin != null)
        {
            firstChargeWin.OpenWindow();
        }
	}

	private void GardenHandle()
	{
		GardenWindowControl gardenWin=GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
        if (gardenWin != null)
        {
            gardenWin.OpenWindow();
        }
	}

	private void CrossServerHandle()
	{
		CrossServerControl crossServerWin=GameManager.GetInstance().UIControlManager.GetControl<CrossServerControl>() as CrossServerControl;
        crossServerWin.OpenWindow();
	}

    private void MysticalStoreHandle()
    {
        MysticalStoreControl mysticalWin = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
		mysticalWin.isFromWhereWindow=1;
        mysticalWin.OpenWindow();
    }
	
    public void PictureHandle()
    {
        PictureWindowControl pictureWin = GameManager.GetInstance().UIControlManager.GetControl<PictureWindowControl>() as PictureWindowControl;
        if (pictureWin != null)
        {
            pictureWin.OpenWindow();
        }
    }
	
    public void SystemSetHandle()
    {
        SystemSetWindowControl systemSetWin = GameManager.GetInstance().UIControlManager.GetControl<SystemSetWindowControl>() as SystemSetWindowControl;
        if (systemSetWin != null)
        {
            systemSetWin.OpenSystemSetWindow();
        }
    }

    private void ArenaButtonHandle()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // Arena needs level 6. Lower levels hear "button_low" and see the @firstpage004 banner.
        if (nPlayerLevel < 6)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage004");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ArenaControl arenaWin = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
            if (arenaWin != null)
            {
                arenaWin.OpenWindow();
            }
        }
    }

    public void OpenFightRankWindow()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // The rank window needs level 13 only while rank is assigned; with rank null the request
        // is sent at any level.
        if (nPlayerLevel < 13 && rank != null)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage010");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // The reply comes back through OnGetOrgFightRankScuess; no failure callback is given.
            GameManager.GetInstance().OrganismManager.GetOrgFightRank(1, OnGetOrgFightRankScuess, null);
        }

    }

    void OnGetOrgFightRankScuess(System.Object netData)
    {
        // Any reply that is not OrganismRankNetData is ignored, so no window opens.
        if (netData is OrganismRankNetData)
        {
            OrganismRankNetData data = netData as OrganismRankNetData;
            PlantRankWindowControl plantRankCon = GameManager.GetInstance().UIControlManager.GetControl<PlantRankWindowControl>() as PlantRankWindowControl;
            plantRankCon.OpenRankWindow(data);
        }
    }

	private void FriendsHandle()
    {
        FriendsWindowControl friendsCon = GameManager.GetInstance().UIControlManager.GetControl<FriendsWindowControl>() as FriendsWindowControl;
		if(friendsCon!=null)
		{
        friendsCon.OpenWindow();
		}
    }
	
    private void FellowshipHandle()
    {
        Debug.LogError("FellowshipHanle1111");
        FellowshipWindowControl fellowshipCon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
        fellowshipCon.OpenWindow();
        fellowshipCon.isFromWhereWindow = 1;
    }

    private void TerritoryHandel()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // Territory needs level 7; at level 6 the arena opens but territory shows @firstpage006.
        if (nPlayerLevel < 7)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage006");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            TerritoryControl tControl = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
            tControl.OpenWindow();
        }
    }

    void OnPressChangeColor()
    {
        // Replaces any onPress handler already on these three objects' listeners; each press tints
        // the icon's bone animation and each release restores it.
        UIEventListener.Get(territory.gameObject).onPress = (GameObject go, bool isPress) =>
        {
            ChangeAnimationColor(territory, isPress);
        };
		
		UIEventListener.Get(crossServerIcon.gameObject).onPress = (GameObject go, bool isPress) =>
        {
            ChangeAnimationColor(crossServerIcon, isPress);
        };

        UIEventListener.Get(AirBallon.gameObject).onPress = (GameObject go, bool isPress) =>
        {
            ChangeAnimationColor(AirBallon, isPress);
        };
    }

    void ChangeAnimationColor(Transform icon, bool isPress)
    {
        SmoothMoves.BoneAnimation bone = icon.gameObject.GetComponentInChildren<SmoothMoves.BoneAnimation>();
        if (bone != null)
        {
            // updateColors is set so the bone animation applies the new colour; pressed icons are
            // tinted to about 51% grey and released icons go back to white.
            bone.updateColors = true;
            if (isPress == true)
            {
                bone.mMeshColor = new Color(0.5098039f, 0.5098039f, 0.5098039f, 1);
            }
            else
            {
                bone.mMeshColor = new Color(1f, 1f, 1f, 1f);
            }
        }
    }
	
	private void ShopHandle()
	{
		ShopWindowControl shopwinControl  = GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>() as ShopWindowControl;
        
		if(shopwinControl != null)
			{
                // OpenPlace is set before OpenWindow so the shop knows it was opened from the main
                // window.
                shopwinControl.OpenPlace = ShopWindowControl.OpenShopWindowPlace.FromMainWin;
			shopwinControl.OpenWindow();
		
			}
	}

    private void BigTreeHandle()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // The world tree needs level 4, the lowest gate here; the normal sound plays only when its
        // controller exists.
        if (nPlayerLevel < 4)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage001");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            BigTreeControl bTreeCon = GameManager.GetInstance().UIControlManager.GetControl<BigTreeControl>() as BigTreeControl;
            if (bTreeCon != null)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                bTreeCon.OpenWindow();
            }
        }
    }

    private void JewelMineHandle()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // The jewel mine needs level 20, the highest gate in this window.
        if (nPlayerLevel < 20)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage009");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            JewelMineControl jwlMineCon = GameManager.GetInstance().UIControlManager.GetControl<JewelMineControl>() as JewelMineControl;
            if (jwlMineCon != null)
            {
                jwlMineCon.OpenWindow();
            }
        }
    }
    private void  CaveHandle()
	{
        // Opens by window name with no level check and then broadcasts a message whose payload is
        // only a text string.
        GameManager.GetInstance().NGUIManager.OpenWindow("HuntingGrounds");

        NGUIMessage msg = new NGUIMessage();
        msg.ExtralMessage = "New Hunting_Choose window is open";

		GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
	}

    private void FuBenHandle()
    {
        int nPlayerLevel = GameManager.GetInstance().PlayerManager.playerInfo.level;
        // The dungeon entry needs level 9; past the gate, FuBenManager sends the request for the
        // selection data.
        if (nPlayerLevel < 9)
        {
			GameManager.GetInstance().AudioManager.AddSound("button_low");
            string langStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@firstpage007");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(langStr);
        }
        else
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            GameManager.GetInstance().FuBenManager.SendFuBenChooseUIData();
        }
    }

    void CheckShowMysteryStore()
    {
		 mysticalCon= GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
		// If store data with goods is already cached, the icon shows at once with its countdown.
		// Otherwise one request is made, guarded by HasRequestStoreData, and the icon shows when a
		// reply with goods arrives.
		if(mysticalCon.mysticalStoreData != null && mysticalCon.mysticalStoreData.goods != null)
        {
            mysticalStore.gameObject.SetActive(true);
           
                if (mysticalCon.mysticalStoreData != null)
                {
                    setMysticalStoreState();
                }
                else
                {
                    setMysticalStoreState();
                }
        }
        else
        {
            if (!mysticalCon.HasRequestStoreData)
            {
                mysticalCon.CreateGetMysteryStoreDataRequest((obj) =>
                    {
                        MysticalStoreData mysticalStoreData = obj as MysticalStoreData;
                        if (mysticalStoreData != null && mysticalStoreData.goods != null)
                        {
                            mysticalStore.gameObject.SetActive(true);
                            if (mysticalCon.mysticalStoreData != null)
                            {
                                setMysticalStoreState();
                            }
                            else
                            {
                                setMysticalStoreState();
                            }

                        }
                    });
            }
        }
		
	}

    protected override void DoEnable()
    {
        base.DoEnable();
        // Reset and the render-queue pass are scheduled by name on re-enable, 0.5 s and 0.4 s
        // later, so the queues are set before the panels are reset.
        if (loaded)
        {
			Debug.LogError("load..................");
            Invoke("Reset", 0.5f);
            Invoke("SetMainRenderQueue",0.4f);
		}
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (mysticalCon != null)
        {
            // Runs every frame once mysticalCon is cached; this method does not count rtime down
            // itself, so the label changes only when the controller's data changes.
            setMysticalStoreState();
        }
    }

    private void setMysticalStoreState()
    {
        // While rtime is positive, the first UILabel under the store icon shows the formatted
        // time; at zero or without data, the icon is hidden.
        if (mysticalCon.mysticalStoreData != null && mysticalCon.mysticalStoreData.rtime > 0)
        {
            if (mysticalStore != null)
            {
                mysticalStore.GetComponentInChildren<UILabel>().text = setTime(mysticalCon.mysticalStoreData.rtime);
            }
        }
        else if (mysticalStore != null)
        {
            mysticalStore.gameObject.SetActive(false);
        }
    }

    public void repostionTopbtn()
    {
        // The grid is asked to lay out again only when at least one of the three optional top
        // buttons is hidden; with all three shown it is left as is.
        if (!firstflush.gameObject.activeSelf || !groupbuy.gameObject.activeSelf || !turntable.gameObject.activeSelf)
        {
            topBtnGrid.repositionNow = true;
        }
    }

    private string setTime(int secondTime)
    {
        if (secondTime <= 0)
        {
            return "00:00";
        }

        // From one hour up, the text is hours:minutes: 4000 s is 1 h with 400 s over, so "01:06".
        // Under an hour only minutes show: 125 s gives "00:02".
        if (secondTime >= 3600)
        {
            int hours = secondTime / 3600;
            int rest = secondTime % 3600;
            int minutes = rest / 60;
            return string.Format("{0:D2}", hours) + ":" + string.Format("{0:D2}", minutes);
        }
        else
        {
            int minutes = secondTime / 60;
            return "00:" + string.Format("{0:D2}", minutes);
        }
    }
	
	//sdksendaction call
	private void SdkCallMethodEnterSocial()
	{
		Debug.Log("SdkCallMethodEnterSocial");
		// Reaches the Android activity through JNI and calls its "enterSocial" method. The using
		// blocks release the Java references after the call.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("enterSocial");
			}
		}
	}

	
    private void PlatformButtonHandle()
    {
        Debug.Log(GameManager.GetInstance().PlateForm.ToString());

        // Each listed platform routes to the same SDK social call. On any other platform the
        // button only logs the platform name.
        if (GameManager.GetInstance().PlateForm == pvz_plantform.TONGBU)
        {
            SdkCallMethodEnterSocial();
        }

        // 九一官方平台
        else if (GameNameManager.Is91Platform())
        {
            SdkCallMethodEnterSocial();

        }

        else if (GameManager.GetInstance().PlateForm == pvz_plantform.pps || GameManager.GetInstance().PlateForm == pvz_plantform.pps_store)
        {
            SdkCallMethodEnterSocial();

        }

        // UC平台
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.UC)
        {
            SdkCallMethodEnterSocial();
        }

        // IDS平台
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.ids)
        {
            SdkCallMethodEnterSocial();
        }

        else if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex)
        {
            SdkCallMethodEnterSocial();
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.ppzs)
        {
            SdkCallMethodEnterSocial();

        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.duoku)
        {
            SdkCallMethodEnterSocial();

        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.mumayi)
        {
            SdkCallMethodEnterSocial();

        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.yingyonghui)
        {
            SdkCallMethodEnterSocial();

        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.DANGLE)
        {
            SdkCallMethodEnterSocial();
        }


    }
	
}
