/*
 * Runs the top title bar: avatar, level, name, VIP badge, gold, a second currency, an experience
 * bar and a per-mode challenge counter. InitTitleWindow sets the mode, subscribes to six player
 * events, fills every widget and stores the controller used by the buttons. Player events then go
 * through OnPlayerInfoChange to UpdateTitleWindow, but only while isOpenWin is true. OnDisable
 * drops the subscriptions, and DoDisable and OnOverAnimComplete clear the flag. Button clicks are
 * passed back to TitleWindowControl to open other windows.
 */
using UnityEngine;
using System;

public class TitleWindow : NGUI_windowBase {

    public UISlicedSprite PlayerheadIcon;
    public UILabel GradeLable;
    public UILabel NameLable;

    public UISprite GoldPaperSprite;
    public UILabel GoldcoinLable;
    public UILabel GoldpaperLable;
    public UISprite ChallengeSprite;

    public UIButton OpenVip_Button;
    /// <summary>
    /// Set at the end of InitTitleWindow; every button branch except Territory add-count calls
    /// through it.
    /// </summary>
    private TitleWindowControl titleWinControl;
    /// <summary>
    /// InitTitleWindow points this at ShowChallengeTimesInfo so outside code can push a new counter
    /// value for the current mode.
    /// </summary>
    public System.Action<int> OnChallengeTimesChangeEvent;

    public GameObject OpenVIpGameObj;
    public GameObject PlayerIcon;
    public GameObject vipNumberRoot;

    public UILabel OpenVip;
    public UISprite VipNumber;
    public UISprite VIP;

    public UILabel ChallengeNumLable;
    public UISlider ChallengeBar;
    public UISlider ExpProcessBar;

    public UIButton AddMoneyButton;
    public UIButton AddChallengeButton;

    /// <summary>
    /// Chosen once per InitTitleWindow. It decides the counter limit, which currency sprite is
    /// shown and what the add-count button does.
    /// </summary>
    private ChallengeTimesType challengeTimesType;

    public GameObject GoldRoot;
    public GameObject RMBRoot;
    public GameObject ExpRoot;

    /// <summary>
    /// Called by the add-count button only in Territory mode; it may be null, and the call is
    /// skipped then.
    /// </summary>
    private Action onAddChallengeTimesAction;

    /// <summary>
    /// Gates event handling: player events that arrive while this is false are ignored.
    /// </summary>
    private bool isOpenWin = false;

    protected override void init()
    {
        base.init();
    }

    /// <summary>
    /// Draws the counter as "value/limit" and sets the bar to value/limit. Each mode reads its
    /// limit from a different place, and any unlisted mode leaves the widgets unchanged.
    /// </summary>
    void ShowChallengeTimesInfo(int challengeTimes)
    {
        switch (challengeTimesType)
        {
            case ChallengeTimesType.HuntingGrounds:
                ChallengeSprite.spriteName = "Challenge1";
                var playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
                UserGradeInfo userInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(playerInfo.level);
                // Hunting reads its limit from the grade-limit row for the player's current level;
                // without that row the label and bar keep their old values.
                if (userInfo != null)
                {
                    ChallengeNumLable.text = challengeTimes + "/" + userInfo.MaxHuntTimes;
                    ChallengeBar.sliderValue = challengeTimes * 1f / userInfo.MaxHuntTimes;
                }
                break;
            // Territory uses a fixed limit of 10: 3 challenges show "3/10" and a bar of 0.3.
            case ChallengeTimesType.Territory:
                ChallengeSprite.spriteName = "Challenge1";
                ChallengeNumLable.text = challengeTimes + "/" + "10";
                ChallengeBar.sliderValue = challengeTimes / 10F;
                break;
            // Arena and WorldCopy share a fixed limit of 5: 2 challenges show "2/5" and a bar of
            // 0.4.
            case ChallengeTimesType.Arena:
            case ChallengeTimesType.WorldCopy:
                ChallengeSprite.spriteName = "Challenge1";
                ChallengeNumLable.text = challengeTimes + "/" + 5;
                ChallengeBar.sliderValue = challengeTimes / 5F;
                
                break;
            case ChallengeTimesType.Garden:
                // Garden shows watering counts and has no add action, so the add button is hidden
                // here.
                AddChallengeButton.gameObject.SetActive(false);
                ChallengeSprite.spriteName = "Watering";
                UserGradeInfo waterInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level);
                ChallengeNumLable.text = challengeTimes + "/" + waterInfo.MaxWaterTimes;
                // A level with zero allowed waterings would make the division undefined, so the
                // bar is pinned to 0 instead.
                if (waterInfo.MaxWaterTimes == 0)
                {
                    ChallengeBar.sliderValue = 0;
                }
                else
                {
                    ChallengeBar.sliderValue = challengeTimes * 1f / waterInfo.MaxWaterTimes;
                }
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Ignores its argument and reads experience and level from PlayerManager. The bar fill is
    /// current_exp divided by MaxExp for the current level, so 50 of 200 gives 0.25.
    /// </summary>
    public void ShowPlayerExpInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        decimal currentExp = GameManager.GetInstance().PlayerManager.playerInfo.current_exp;
        int totalExp = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxExp;
        // The zero test looks at level_upexp, but the division below uses MaxExp from the
        // grade-limit row.
        if (GameManager.GetInstance().PlayerManager.playerInfo.level_upexp == 0)
        {
            ExpProcessBar.sliderValue = 0;
        }
        else
        {
            ExpProcessBar.sliderValue = Decimal.ToSingle(currentExp / totalExp);
        }
    }

    /// <summary>
    /// Sends one player event to the widget it affects; unlisted events do nothing.
    /// </summary>
    public void UpdateTitleWindow(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEventEnum)
    {
        switch (playerEventEnum)
        {
            case PlayerEventEnum.RMBChange:
                // The second currency slot is shared. RMB updates reach the label only while the
                // sprite shows "Money", so in Territory mode (sprite "Honor1") they are dropped.
                if (GoldPaperSprite.spriteName == "Money")
                {
                    Debug.LogError("金卷更新============" + playerInfo.RMB_count);
                    GoldpaperLable.text = playerInfo.RMB_count.ToString();
                }
                break;
            case PlayerEventEnum.ExpProcessBarChange:
                ShowPlayerExpInfo(playerInfo);
                break;
            // Honour updates reach the label only in the "Honor1" state, which only Territory mode
            // sets.
            case PlayerEventEnum.HonourChange:
                if (GoldPaperSprite.spriteName == "Honor1")
                {
                    GoldpaperLable.text = playerInfo.honour.ToString();
                }
                break;
            case PlayerEventEnum.MoneyChange:
                {
                    GoldcoinLable.text = playerInfo.gold_count.ToString();
                }
                break;
            // Passes hunt_count as the counter whatever the current mode is, so
            // ShowChallengeTimesInfo scales it by that mode's limit.
            case PlayerEventEnum.HuntChange:
                ShowChallengeTimesInfo(playerInfo.hunt_count);
                break;
            case PlayerEventEnum.LevelChange:
                UpdatePlayerGradeInfo(playerInfo);
                break;
            case PlayerEventEnum.VipInfoChange:
                ChangeVipInfo(playerInfo);
                break;
            default:
                break;
        }
    }

    private void UpdatePlayerGradeInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        GradeLable.text = playerInfo.level.ToString();
    }

    /// <summary>
    /// The VIP block stays hidden whenever AppleGenuineManager.isReviewingByApple() returns true;
    /// otherwise it is rebuilt from the player's VIP state.
    /// </summary>
    private void ChangeVipInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        if (AppleGenuineManager.isReviewingByApple())
        {
            OpenVIpGameObj.gameObject.SetActive(false);
        }
        else
        {
            ShowPlayerVipInfo();
        }
    }

    /// <summary>
    /// Draws the local player's avatar, level and name from PlayerManager. The white tint resets
    /// any grey a friend view may have left.
    /// </summary>
    private void InitPlayerBaseInfo()
    {
        PlayerheadIcon.spriteName = GameManager.GetInstance().PlayerManager.playerInfo.head_id.ToString();
        PlayerheadIcon.color = UnityEngine.Color.white;
        GradeLable.text = GameManager.GetInstance().PlayerManager.playerInfo.level.ToString();
        NameLable.text = GameManager.GetInstance().PlayerManager.playerInfo.name;
    }

    /// <summary>
    /// Shows a friend in the same widgets. The VIP sprite is tinted yellow only when vip_level and
    /// vip_end_time are both above zero, and grey in every other case.
    /// </summary>
    public void InitFriendBaseInfo(FriendInfo friendinfo)
    {
        PlayerheadIcon.spriteName = friendinfo.head_id.ToString();
        GradeLable.text = friendinfo.level.ToString();
        NameLable.text = friendinfo.name;

        // Level above zero with an end time at or below zero: the friend's level number is shown
        // greyed.
        if (friendinfo.vip_level > 0 && friendinfo.vip_end_time <= 0)
        {
            VipNumber.spriteName = friendinfo.vip_level.ToString();
            VipNumber.color = UnityEngine.Color.gray;
            VIP.color = UnityEngine.Color.gray;
        }
        else if (friendinfo.vip_level > 0 && friendinfo.vip_end_time > 0)
        {
            VipNumber.spriteName = friendinfo.vip_level.ToString();
            VipNumber.color = UnityEngine.Color.yellow;
            VIP.color = UnityEngine.Color.yellow;
        }
        else if (friendinfo.vip_level <= 0)
        {
            VipNumber.spriteName = friendinfo.vip_level.ToString();
            VipNumber.color = UnityEngine.Color.gray;
            VIP.color = UnityEngine.Color.gray;
        }
        PlayerheadIcon.color = UnityEngine.Color.white;
    }

    /// <summary>
    /// Garden, Hunting and Territory show "Money" and the gold count. Other modes leave the sprite
    /// as it was.
    /// </summary>
    private void InitPlayerGoldCoinInfo()
    {
        switch (challengeTimesType)
        {
            case ChallengeTimesType.Garden:
            case ChallengeTimesType.HuntingGrounds:
            case ChallengeTimesType.Territory:
                GoldPaperSprite.spriteName = "Money";
                GoldcoinLable.text = GameManager.GetInstance().PlayerManager.playerInfo.gold_count.ToString();
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Must run after InitPlayerGoldCoinInfo, because the Territory branch overrides the sprite
    /// that call set to "Money".
    /// </summary>
    private void InitPlayerGoldRollInfo()
    {
        switch (challengeTimesType)
        {
            // Territory swaps the currency for honour and hides the add-money button, which may be
            // unassigned, hence the null check.
            case ChallengeTimesType.Territory:
                GoldPaperSprite.spriteName = "Honor1";
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.honour.ToString();
                if (AddMoneyButton != null)
                {
                    AddMoneyButton.gameObject.SetActive(false);
                }
               
                break;
            case ChallengeTimesType.Arena:
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
                break;
            default:
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
                break;
        }
    }

    /// <summary>
    /// Requires a non-null control, because the buttons call it. The counter value comes from the
    /// caller and is not read from PlayerManager here, so each mode can pass its own count.
    /// </summary>
    public void InitTitleWindow(TitleWindowControl control, ChallengeTimesType challengeTimesType, int challengeTimesValue, Action onAddChallengeTimesAction)
    {
        // Set first so events fired during the registrations below are not dropped.
        isOpenWin = true;

        OnChallengeTimesChangeEvent = ShowChallengeTimesInfo;
        this.challengeTimesType = challengeTimesType;
        // These six registrations match the six removals in OnDisable. Calling this again without
        // a disable in between would register the handlers again.
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.HonourChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.MoneyChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.LevelChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.HuntChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.RMBChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerInfoChange);
        if (AppleGenuineManager.isReviewingByApple())
        {
            OpenVIpGameObj.gameObject.SetActive(false);
        }
        else
        {
            ShowPlayerVipInfo();
        }
        // The two currency setup calls below rely on challengeTimesType, which was assigned above.
        InitPlayerBaseInfo();

        InitPlayerGoldCoinInfo();
        InitPlayerGoldRollInfo();
        
        ShowPlayerExpInfo(GameManager.GetInstance().PlayerManager.playerInfo);
        ShowChallengeTimesInfo(challengeTimesValue);
        titleWinControl = control;

        this.onAddChallengeTimesAction = onAddChallengeTimesAction;
    }

    /// <summary>
    /// The GameManager null check covers disables during shutdown, when the manager may already be
    /// gone.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        if (GameManager.GetInstance() != null)
        {
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.HonourChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.MoneyChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.LevelChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.HuntChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.RMBChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerInfoChange);
        }
    }

    /// <summary>
    /// Every subscribed event arrives here; the flag drops updates while the window is closing or
    /// hidden.
    /// </summary>
    void OnPlayerInfoChange(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEventEnum)
    {
        if (isOpenWin == false)
        {
            return;
        }
        UpdateTitleWindow(playerInfo, playerEventEnum);
    }

    private void ShowOpenVip()
    {
        VipNumber.transform.parent.gameObject.SetActive(false);
        OpenVIpGameObj.SetActive(true);
        vipNumberRoot.gameObject.SetActive(false);
        OpenVip.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@VIPText03");
    }

    /// <summary>
    /// Active VIP: the call-to-action label is hidden and the sprite name is set to the VIP level,
    /// so level 3 shows sprite "3".
    /// </summary>
    private void ShowVipLevel()
    {
        OpenVIpGameObj.SetActive(true);
        OpenVip.gameObject.SetActive(false);
        vipNumberRoot.gameObject.SetActive(true);
        VipNumber.spriteName = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level.ToString();
    }

    /// <summary>
    /// VipIsTimeOut decides between the two VIP views; the same test decides which VIP window the
    /// badge button opens.
    /// </summary>
    private void ShowPlayerVipInfo()
    {
        bool isVipTimeOut = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();

        if (isVipTimeOut)
        {
            ShowOpenVip();
        }
        else
        {
            ShowVipLevel();
        }
    }

    /// <summary>
    /// DoDisable and OnOverAnimComplete both clear the flag, so events stop before the event
    /// handlers are removed.
    /// </summary>
    public override void DoDisable()
    {
        base.DoDisable();
        isOpenWin = false;
    }

    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        isOpenWin = false;
    }

    /// <summary>
    /// Branches on the clicked object's name. Each branch plays the click sound and then goes
    /// through titleWinControl, except Territory add-count, which calls the stored action.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "Button_AddMoney":
				addSoundForBtn();
                titleWinControl.ChargeMoneyWindow();
                break;
            case "Button_AddCount":
				addSoundForBtn();
                // Garden does nothing, since its button is hidden. Territory runs the caller's
                // action. Every other mode opens the challenge-book window.
                switch (challengeTimesType)
                {
                    case ChallengeTimesType.Territory:
                        if (onAddChallengeTimesAction != null)
                        {
                            onAddChallengeTimesAction();
                        }
                        break;
                    case ChallengeTimesType.Garden:
                        break;
                    default:
                        titleWinControl.ChallengeBookWindow();
                        break;
                }
                break;
            case "Button_OpenVip":
                {
					addSoundForBtn();
                    // Expired VIP opens the non-VIP info view, and an active VIP opens the member
                    // view, in the same PlayerVipInforWindow.
                    if (GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut())
                    {
                        titleWinControl.PlayerNotVipInforWindow();
                    }
                    else
                    {
                        titleWinControl.PlayerVipInforWindow();
                    }
                }
                break;
            case "Button_PlayerIcon":
				addSoundForBtn();
                titleWinControl.ShowPlayerInfoWindow();
                break;
        }
    }
		void addSoundForBtn()
		{
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
		}
}
