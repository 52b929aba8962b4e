/*
 * Runs a tabbed activity window with seven tabs, where each tab button is paired with the content
 * panel of the same number. ChangeBG highlights the chosen tab and shows its panel, hiding the tab
 * that was chosen before. ButtonEventBase dispatches clicks by GameObject name. Tabs 1, 2 and 4
 * are routed through the FellowshipWindowControl (FScon). The other tabs, the top current/last
 * activity buttons and the reward buttons call FellowshipMananger directly and update the view in
 * its callbacks. The init*AwardBtn methods write the shared btnState, and addSoundForAwardBtn
 * reads it to decide whether a claim request is sent.
 */
using UnityEngine;
using System;



public class FellowshipWindow : NGUI_windowBase
{
	/// <summary>
	/// Tab buttons; btnN is always paired with contentN and the TagBtn value of the same number
	/// when passed to ChangeBG.
	/// </summary>
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	public GameObject btn6;
	public GameObject btn7;

    /// <summary>
    /// "New" badges on the tabs; initActivityState only hides them, for tabs 1, 2, 4 and 5.
    /// </summary>
    public UISprite btn1_isNew;
    public UISprite btn2_isNew;
    public UISprite btn3_isNew;
    public UISprite btn4_isNew;
    public UISprite btn5_isNew;
    public UISprite btn6_isNew;
    public UISprite btn7_isNew;

    /// <summary>
    /// Top current/last activity buttons for tabs 1 (RG), 2 (TR) and 4 (AUR); ChangeBG resets
    /// tracking to the tab's "current" one.
    /// </summary>
    public UIButton RGTopLastBtn;
    public UIButton RGTopCurrentBtn;
    public UIButton TRTopLastBtn;
    public UIButton TRTopCurrentBtn;
    public UIButton AURTopLastBtn;
    public UIButton AURTopCurrentBtn;

	public GameObject content1;
	public GameObject content2;
	public GameObject content3;
	public GameObject content4;
	public GameObject content5;
	public GameObject content6;
	public GameObject content7;

    /// <summary>
    /// Selection tracking used by ChangeBG (tabs) and ChangeTopBtnBG (top activity buttons) to
    /// un-highlight the previous choice.
    /// </summary>
    private GameObject lastBtn;
    private GameObject currentBtn;
    private GameObject lastContent;
    private GameObject currentContent;
    private UIButton currentActivityBtn;
    private UIButton lastActivityBtn;

    public UIButton getRechargeAwardBtn;
    public UIButton rechargeBtn;
    /// <summary>
    /// Shared by every reward button: -1 means no init*AwardBtn call has set it yet, 0 means not
    /// claimable, 1 means claimable. The last init call wins.
    /// </summary>
    private int btnState = -1;

    private GameObject RechargeGiftContent;
	
    public TagBtn currentBtnEnum;
    public TagBtn lastBtnEnum;
    public TopTagBtn topBtn;
	public GameObject buttomBtn;

    /// <summary>
    /// Assigned in InitFollowShipWindow, so methods that read it depend on a tab having been opened
    /// first.
    /// </summary>
    FellowshipWindowControl FScon;

	//活动消费
	public UIButton getExpenseAwardBtn;

    //好友邀请
    public UIButton getInviteAwardBtn;
    /// <summary>
    /// Invite count sent with an invite claim; reset to -1 each time invite data arrives.
    /// </summary>
    public int invitePersonNum =-1;
    //天梯排行
    public UIButton getArenaAwardBtn;
    public void SetPersonNum(int num)
    {
        invitePersonNum = num;
        Debug.LogError("SetPersonNum::::::" + invitePersonNum);
    }

    public int GetPersonNum()
    {
        Debug.LogError("GetPersonNum:::::::" + invitePersonNum);
        return invitePersonNum;
    }

    /// <summary>
    /// Reads entry i of FScon.list through ToString and int.Parse. A non-integer entry throws
    /// FormatException, and an index outside the list throws as well. A null list leaves the count
    /// unchanged.
    /// </summary>
    public void RefreshPersonNum(int i) 
    {
        if (FScon.list != null)
        {
            SetPersonNum(int.Parse(FScon.list[i].ToString()));
            Debug.LogError("我获取的下一个值是：" + this.GetPersonNum());
        }
    }
    /// <summary>
    /// One-time guard for InitFollowShipWindow.
    /// </summary>
    private bool hasInitFollowShipWin;
    /// <summary>
    /// Position in FScon.type of the next recharge reward to claim. It is reset to 0 whenever
    /// SetFellshipWindowInfo loads new data.
    /// </summary>
    private int index;
    private int i; 
   
	private void InitFollowShipWindow(){
		// Returns on later calls, so the initial selection and labels are set only once per window
		// instance.
		if(hasInitFollowShipWin) return;
        index = 0;
		hasInitFollowShipWin = true;
        // The starting state treats tab 1 and its RG "current" top button as both last and
        // current, so the first ChangeBG has a valid previous tab to clear.
        lastBtn = btn1;
        currentBtn = btn1;
        lastBtnEnum = TagBtn.btn1;
        currentBtnEnum = TagBtn.btn1;
        lastContent = content1;
        currentContent = content1;
        lastActivityBtn = this.RGTopCurrentBtn;
        currentActivityBtn = this.RGTopCurrentBtn;
        topBtn = TopTagBtn.TopCurrentActivityBtn;
        FScon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
        string btn1Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_1");
		string btn2Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_3");
		string btn3Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_4");
		string btn4Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_5");
        string btn5Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_8");
        string btn6Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_9");
        string btn7Txt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOSLG_10");
        string rcg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@giftsWindow007");
        string rcg_btn = GameManager.GetInstance().LanguageManager.GetLanguageByName("@giftsWindow006");
        btn1.GetComponentInChildren<UILabel>().text = btn1Txt;
		btn2.GetComponentInChildren<UILabel>().text = btn2Txt;
		btn3.GetComponentInChildren<UILabel>().text = btn3Txt;
        btn4.GetComponentInChildren<UILabel>().text = btn4Txt;
        btn5.GetComponentInChildren<UILabel>().text = btn5Txt;
        btn6.GetComponentInChildren<UILabel>().text = btn6Txt;
        btn7.GetComponentInChildren<UILabel>().text = btn7Txt;
        getRechargeAwardBtn.GetComponentInChildren<UILabel>().text = rcg;
        rechargeBtn.GetComponentInChildren<UILabel>().text = rcg_btn;

        // While this check returns true, tabs 6 and 7 are hidden from the tab bar.
        if (AppleGenuineManager.isReviewingByApple()) { 
             btn6.SetActive(false);
             btn7.SetActive(false);
        }
	}
	 
	/// <summary>
	/// Tabs 1, 2 and 4 show the bottom button bar, and the other tabs hide it. Tab 3 switches at
	/// once and fills its panel when the expense data arrives. Tab 7 clears the invite lists first
	/// and switches only inside the callback.
	/// </summary>
	public void SetFellowShipTagWindow(TagBtn tagButton)
	{
		InitFollowShipWindow();
		switch (tagButton) {
			case TagBtn.btn1:
				{
					buttomEnable ();
					ChangeBG (TagBtn.btn1, btn1, content1);
				}
				break;
			case TagBtn.btn2:
				{
					buttomEnable ();
					ChangeBG (TagBtn.btn2, btn2, content2);
				}
				break;
			case TagBtn.btn3:
				{
					buttomBtn.SetActive (false);
					ChangeBG (TagBtn.btn3, btn3, content3);
					GameManager.GetInstance ().FellowshipMananger.GetExpenseRewardInfo ((obj) => {
						// canGet is reset before the new data is applied, so a stale claimable
						// flag does not carry over.
						FScon.canGet = 0;
						FScon.SetExpenseRewardInfo (obj as ExpenseRewardData);
					});
				}
				break;
			case TagBtn.btn4:
				{
					buttomEnable ();
					ChangeBG (TagBtn.btn4, btn4, content4);
				}
				break;
			case TagBtn.btn5:
				buttomBtn.SetActive (false);
				ChangeBG (TagBtn.btn5, btn5, content5);
				break;
			case TagBtn.btn6:
				buttomBtn.SetActive (false);
				ChangeBG (TagBtn.btn6, btn6, content6);
				break;
			case TagBtn.btn7:
				// Lists are emptied before the request, so the callback rebuilds them from the
				// fresh reply only.
				if (FScon.list != null) {
					FScon.list.Clear ();
				}
				if (FScon.inviteAwardList != null) {
					FScon.inviteAwardList.Clear ();
				}
				GameManager.GetInstance ().FellowshipMananger.GetInviteOtherAwardInfo ((obj) => {
					this.invitePersonNum = -1;
					buttomBtn.SetActive (false);
					ChangeBG (TagBtn.btn7, btn7, content7);
					FScon.SetInviteOtherAwardInfo (obj as InviteOhterInfo);
				});
				break;
		
		}
	}

    //登入有礼
    public void SetFellshipWindowInfo(FellowShip_RechargeGiftInfo RechargeGift, TagBtn tagBtn)
    {
        // The activity state request is wrapped between clearing and beginning the net node list.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
	    GameManager.GetInstance().FellowshipMananger.GetActivitiesState (1);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        // Clearing type and zeroing canGet and index restarts the recharge claim sequence for the
        // newly loaded activity.
        FScon.type.Clear();
        FScon.canGet = 0;
        index = 0;
        // Only tabs 1, 2 and 4 hold a FellowshipRechargeGiftWindow panel, and other tab values are
        // ignored.
        switch (tagBtn)
        {
            case TagBtn.btn1:
                FellowshipRechargeGiftWindow con1 = content1.GetComponent<FellowshipRechargeGiftWindow>();
                 con1.init(TagBtn.btn1, RechargeGift);
                break;
            case TagBtn.btn2:
                FellowshipRechargeGiftWindow con2 = content2.GetComponent<FellowshipRechargeGiftWindow>();
                con2.init(TagBtn.btn2, RechargeGift);
                break;
            case TagBtn.btn4:
                FellowshipRechargeGiftWindow con4 = content4.GetComponent<FellowshipRechargeGiftWindow>();
                con4.init(TagBtn.btn4, RechargeGift);
                break;
            default:
                break;
        }
    }

    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    //改变背景和状态
    public void ChangeBG(TagBtn btnEnum, GameObject btn, GameObject content)
    {
        // A tab whose sprite is already "TagSel" is treated as selected, so clicking it again
        // changes nothing.
        if (btn.GetComponentInChildren<UISprite>().spriteName == "TagSel") return;
        currentBtn = btn;
        currentContent = content;
        currentBtnEnum = btnEnum;
        if (currentBtn == btn && currentContent == content)
        {
            					// The selected tab is drawn wider (150×60 at the origin), while
            					// unselected tabs are drawn 130×60 shifted 12 units left and at
            					// depth 2.
            					btn.GetComponentInChildren<UISprite>().spriteName = "TagSel"; 	
								btn.GetComponentInChildren<UISprite>().transform.localScale = new Vector3 (150, 60, 1);
					btn.GetComponentInChildren<UISprite>().transform.localPosition = new Vector3 (0, 0, 0);
            content.gameObject.SetActive(true);
        }
        // The previous tab is hidden only when both its button and its content differ from the new
        // ones, and there was a previous tab.
        if (lastBtn != null && lastBtn != btn && lastContent != content)
        {
						lastBtn.GetComponentInChildren<UISprite> ().spriteName = "TagNotSel";
						lastBtn.GetComponentInChildren<UISprite> ().depth = 2;
					 lastBtn.GetComponentInChildren<UISprite>().transform.localScale = new Vector3(130, 60, 1);
					lastBtn.GetComponentInChildren<UISprite>().transform.localPosition = new Vector3(-12, 0, 0);
            lastContent.gameObject.SetActive(false);
        }
        lastBtn = btn;
        lastContent = content;
        // Switching tab resets only the tracking fields to that tab's "current" top button, not
        // the sprites. The next ChangeTopBtnBG therefore un-highlights that "current" button.
        switch (btnEnum)
        {
            case TagBtn.btn1:
                lastActivityBtn = this.RGTopCurrentBtn;
                currentActivityBtn = this.RGTopCurrentBtn;
                break;
            case TagBtn.btn2:
                lastActivityBtn = this.TRTopCurrentBtn;
                currentActivityBtn = this.TRTopCurrentBtn;
                break;

            case TagBtn.btn4:
                lastActivityBtn = this.AURTopCurrentBtn;
                currentActivityBtn = this.AURTopCurrentBtn;
                break;
            default:
                break;
        }
    }
		
					
	
    /// <summary>
    /// Highlights topBtn with "SelWordBg" and sets the previously tracked button to "NotSelWordBg".
    /// It returns early if topBtn is already highlighted.
    /// </summary>
    public void ChangeTopBtnBG(UIButton topBtn)
    {
        Debug.LogError("topBtn::" + topBtn);
        if (topBtn.GetComponentInChildren<UISprite>().spriteName == "SelWordBg") return;
        currentActivityBtn = topBtn;
        if (currentActivityBtn == topBtn)
        {
            topBtn.GetComponentInChildren<UISprite>().spriteName = "SelWordBg";
        }
        if (lastActivityBtn != topBtn)
        {
            lastActivityBtn.GetComponentInChildren<UISprite>().spriteName = "NotSelWordBg";
        }
        lastActivityBtn = topBtn;
        Debug.LogError("LastABtn::" + lastActivityBtn);
    }


    //登入充值领取按钮初始化
	public void InitGetAwarBtn()
    {     
			Debug.LogError ("FScon.canGet:::::::::::::::::::" + FScon.canGet);
            if (FScon.canGet == 0)
            {
                btnState = 0;
                getRechargeAwardBtn.GetComponentInChildren<UISprite>().spriteName = "GrayButton";                         
            }
            else if (FScon.canGet == 1)
            {
                Debug.LogError("boxEnable::" + (getRechargeAwardBtn.collider.enabled));
                btnState = 1;
                getRechargeAwardBtn.GetComponentInChildren<UISprite>().spriteName = "PopupBtn1";
            }
	}

    /// <summary>
    /// Shows the bottom button bar if it is hidden; tabs 1, 2 and 4 use it.
    /// </summary>
    public void buttomEnable()
    {
        if (!buttomBtn.gameObject.activeSelf)
        {
            buttomBtn.gameObject.SetActive(true);
        }
    }

	//活动消费领取按钮初始化
    public void initExpenseAwardBtn()
    {
        Debug.LogError("FScon.canGet::" + FScon.canGet);
        if (FScon.canGet == 0)
        {
            btnState = 0;
            getExpenseAwardBtn.GetComponentInChildren<UISprite>().spriteName = "GrayButton";
        }
        else if (FScon.canGet == 1)
        {
            btnState = 1;
            getExpenseAwardBtn.GetComponentInChildren<UISprite>().spriteName = "PopupBtn1";
        }
    }
		
    

	//天榜排名领取按钮的初始化
	public void iniArenaAwardBtn(int canGet)
	{
        Debug.LogError("iniArenaAwardBtn iniArenaAwardBtniniArenaAwardBtn Bnt : " + canGet);
        if (canGet == -1 || canGet == 1)
        {
            btnState = 0;
            getArenaAwardBtn.GetComponentInChildren<UISprite>().spriteName = "GrayButton";
        }
        else if (canGet == 0)
        {
            btnState = 1;
            getArenaAwardBtn.GetComponentInChildren<UISprite>().spriteName = "PopupBtn1";
        }
	}

    //好友邀请领取按钮初始化
    public void initInviteAwardBtn()
    {
        Debug.LogError("是否能领取的状态：：：" + FScon.getCanGet());
        if (FScon.getCanGet() == 1)
        {
            btnState = 1;
            getInviteAwardBtn.GetComponentInChildren<UISprite>().spriteName = "PopupBtn1";
        }
        else if (FScon.getCanGet() == 2 ||
            FScon.getCanGet() == 3)
        {
            btnState = 0;
            getInviteAwardBtn.GetComponentInChildren<UISprite>().spriteName = "GrayButton";
        }
    }

    //系统开启按钮上的new图
    public void initActivityState()
    {
        Debug.LogError("initState");
        if (FScon.getActivityData.songli.is_new != 1)
        {
            this.btn1_isNew.gameObject.SetActive(false);
        }
        if (FScon.getActivityData.xianshileiji.is_new != 1)
        {
            this.btn2_isNew.gameObject.SetActive(false);
        }
        if (FScon.getActivityData.leiji.is_new != 1)
        {
            this.btn4_isNew.gameObject.SetActive(false);
        }
        if (FScon.getActivityData.paiming.is_new != 1)
        {
            this.btn5_isNew.gameObject.SetActive(false);
        }
    }
    	
    /// <summary>
    /// Only isFrom == 1 reopens the main window after closing; any other origin just closes.
    /// </summary>
    public void openMainWindow(int isFrom)
    {
        if (isFrom == 1)
        {
            MainWindowControl mco = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            mco.OpenWindow();
        }
    }
	 

    /// <summary>
    /// Dispatches on the clicked object's name. Tabs "1", "2" and "4" go through FScon. The other
    /// tabs, the top activity buttons and the reward buttons are handled below.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
	{
		base.ButtonEventBase(button);
		switch(button.name)
		{
		case "CloseBtn":
			addSoundForBtn();
			HideWindow(true);
            // The window is hidden first; the main window is opened only when FScon says it was
            // the source.
            openMainWindow(FScon.isFromWhereWindow);
			break;
		case "1":
			addSoundForBtn();
            FScon.OpenFellowShipTagWindow(TagBtn.btn1);
			break;
		case "2":
			addSoundForBtn();
            FScon.OpenFellowShipTagWindow(TagBtn.btn2);
			break;
		case "3":
			addSoundForBtn();
			GameManager.GetInstance().FellowshipMananger.GetExpenseRewardInfo ((obj) => {
			buttomBtn.SetActive (false);
			ChangeBG (TagBtn.btn3, btn3, content3);
			FScon.canGet = 0;
			FScon.SetExpenseRewardInfo (obj as ExpenseRewardData); 
			});
            break;
		case "4":
			addSoundForBtn();
            FScon.OpenFellowShipTagWindow(TagBtn.btn4);
			break;
		// Tab 5 needs player level 10 or higher. At level 9 the low sound plays and an error
		// banner is shown instead of a request.
		case "5":
			{
					int level = GameManager.GetInstance ().PlayerManager.playerInfo.level;
					if (level >= 10) {
						GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
						GameManager.GetInstance ().FellowshipMananger.GetArenaRankInfo (() => {
							buttomBtn.SetActive (false);
							ChangeBG (TagBtn.btn5, btn5, content5);
						});
					} else {
						GameManager.GetInstance ().AudioManager.AddSound ("button_low");
                   
						string arenaToptxt = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@window149");
					
						GameManager.GetInstance ().NGUIManager.CreateErrorBanner (arenaToptxt);
					}
			}
   
			break;
		case "6":
			addSoundForBtn();
			buttomBtn.SetActive (false);
			ChangeBG (TagBtn.btn6, btn6, content6);
			break;
		case "7":
			addSoundForBtn();
			if (FScon.list != null) {
				FScon.list.Clear ();
			}
			if (FScon.inviteAwardList != null) {
				FScon.inviteAwardList.Clear ();
			}
			GameManager.GetInstance ().FellowshipMananger.GetInviteOtherAwardInfo ((obj) => 
				{
					this.invitePersonNum = -1;
					buttomBtn.SetActive (false);
					ChangeBG (TagBtn.btn7, btn7, content7);
					FScon.canGet = 0;
					FScon.SetInviteOtherAwardInfo (obj as InviteOhterInfo);
				});
			break;

		// Opens the recharge window through the title window control.
		case "RechargeBtn":
                addSoundForBtn();
                TitleWindowControl tcon = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
                tcon.ChargeMoneyWindow();
				break;
		case "RGNowActivityBtn":
			addSoundForBtn ();
			// The top highlight and panel content change only in the server callback, so nothing
			// changes until the reply arrives.
			GameManager.GetInstance ().FellowshipMananger.SendGetCurrentActivityRequest (TagBtn.btn1, (obj) => {
			ChangeTopBtnBG (RGTopCurrentBtn);
			topBtn = TopTagBtn.TopCurrentActivityBtn;
			SetFellshipWindowInfo (obj as FellowShip_RechargeGiftInfo, TagBtn.btn1);
		});
			break;

		case "RGLastActivityBtn":
			// Among the three "last activity" buttons, only the RG one checks FScon.has_old first.
			// Without old data it shows a banner instead of sending a request.
			if (FScon.has_old){
		addSoundForBtn();
		GameManager.GetInstance().FellowshipMananger.SendGetLastActivityRequest(TagBtn.btn1, (obj) => {
			ChangeTopBtnBG(RGTopLastBtn);
			topBtn = TopTagBtn.TopLastActivityBtn;
			SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo, TagBtn.btn1);
		});
			}else{
				GameManager.GetInstance ().AudioManager.AddSound ("button_low");
				string actTips = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@ActivityLastActivity");
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(actTips);
			}
			break;
		case "TRNowActivityBtn":
			addSoundForBtn ();
			GameManager.GetInstance ().FellowshipMananger.SendGetCurrentActivityRequest (TagBtn.btn2, (obj) => {
			ChangeTopBtnBG (TRTopCurrentBtn);
			topBtn = TopTagBtn.TopCurrentActivityBtn;
			SetFellshipWindowInfo (obj as FellowShip_RechargeGiftInfo, TagBtn.btn2);
		});
			break;

		case "TRLastActivityBtn":
			addSoundForBtn();
			GameManager.GetInstance().FellowshipMananger.SendGetLastActivityRequest(TagBtn.btn2, (obj) => {
			ChangeTopBtnBG(TRTopLastBtn);
			topBtn = TopTagBtn.TopLastActivityBtn;
			SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo, TagBtn.btn2);
		});
			break;

		case "AURNowActivityBtn":
			addSoundForBtn();
			GameManager.GetInstance().FellowshipMananger.SendGetCurrentActivityRequest(TagBtn.btn4, (obj) => {
			ChangeTopBtnBG(AURTopCurrentBtn);
			topBtn = TopTagBtn.TopCurrentActivityBtn;
			SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo, TagBtn.btn4);
		});
			break;

		case "AURLastActivityBtn":
			addSoundForBtn();
			GameManager.GetInstance().FellowshipMananger.SendGetLastActivityRequest(TagBtn.btn4, (obj) => {
			ChangeTopBtnBG(AURTopLastBtn);
			topBtn = TopTagBtn.TopLastActivityBtn;
			SetFellshipWindowInfo(obj as FellowShip_RechargeGiftInfo, TagBtn.btn4);
		});
			break;
        case "GetRewardBtn":
			// Logs every pending reward type before the claim is dispatched.
			for(int x = 0; x < FScon.type.Count; x++){
				UnityEngine.Debug.LogError ("id_old::"+FScon.is_old + "type::"+FScon.type[x]);
			}
            addSoundForAwardBtn(FellowshipWindow.getAwardBtn.rechargeAwardBtn);
			break;
		case "GetExpenseAwardBtn":
            addSoundForAwardBtn(FellowshipWindow.getAwardBtn.expenseAwardBtn);
			break;
		case "getInviteAwardButton":
            addSoundForAwardBtn(FellowshipWindow.getAwardBtn.inviteAwardBtn);
			break;
		case "GetArenaReward":
            addSoundForAwardBtn(FellowshipWindow.getAwardBtn.arenaAwardBtn);
			break;
			
			
        
		}


    }

    //登入充值领取按钮和活动消费领取公用私有方法
    private enum getAwardBtn
    {
        /// <summary>
        /// Selects which request addSoundForAwardBtn sends when btnState allows a claim.
        /// </summary>
        rechargeAwardBtn,
        expenseAwardBtn,
        inviteAwardBtn,
        arenaAwardBtn
    }

    /// <summary>
    /// The recharge award button's collider gates every award kind; when it is disabled, only an
    /// error is logged.
    /// </summary>
    private void addSoundForAwardBtn(getAwardBtn awardBtn)
    {
        if (this.getRechargeAwardBtn.collider.enabled)
        {
            // btnState 1 plays the normal sound and sends the claim request. State 0 plays the low
            // sound, and -1 logs that no init method has run.
            switch (btnState)
            {
                case 1:
                    GameManager.GetInstance().AudioManager.AddSound("button_normal");
                    switch (awardBtn)
                    {
                        case getAwardBtn.rechargeAwardBtn:
							// Each click claims the next reward type in FScon.type. With two
							// types, clicks one and two send type[0] and type[1]. A third click
							// plays the sound but sends nothing until SetFellshipWindowInfo resets
							// index.
							if(index < FScon.type.Count){
                            GameManager.GetInstance().FellowshipMananger.SendGetCurrentRewardRequest(this.topBtn, this.currentBtnEnum, FScon.is_old, FScon.type[index]);
								index++;
							}else{
								return;
							}
                            break;
                        case getAwardBtn.expenseAwardBtn:
                            GameManager.GetInstance().FellowshipMananger.GetExpenseAward();
                            break;
                        case getAwardBtn.inviteAwardBtn:
                            // Sends the invite count currently held in invitePersonNum, which is
                            // -1 unless SetPersonNum or RefreshPersonNum has run since the invite
                            // data arrived.
                            GameManager.GetInstance().FellowshipMananger.GetInivteAwardInfo(this.GetPersonNum(), (obj) =>
                            {
                                // FScon is fetched again inside the callback, this time by type
                                // name, before the claim result is handed to it.
                                FScon = GameManager.GetInstance().UIControlManager.GetControl(typeof(FellowshipWindowControl).ToString()) as FellowshipWindowControl;
                                  FScon.GetInviteAward(obj as FellowshipInviteAward); 
                            });
                            break;
                        case getAwardBtn.arenaAwardBtn:
                            GameManager.GetInstance().FellowshipMananger.GetArenaRandAward();
                            break;
                    }
                    break;
                case 0:
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                    break;
                case -1:
                    Debug.LogError("btnState 没有赋值！");
                    break;
            }           
        }
        else
        {
            Debug.LogError("getRechargeAwardBtn.collider.enabled == false!!");
        }
    }

   
}
