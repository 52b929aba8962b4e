/*
 * Fills and handles one entry of the friends list in FriendsWindow. InitFriendsButton writes
 * level, name, avatar, win rate, VIP badge, id and a rank medal from a FriendInfo. ShowLoginTime
 * and ShowapplyTime turn the gap between the server time and a login or apply timestamp into text
 * from LanguageManager, counted in minutes, hours, days, 30-day months or 365-day years. A click
 * tells the owning FriendsWindow which button was pressed and alternately asks it to show or hide
 * its tips.
 */
using UnityEngine;

public class FriendsButton : NGUI_buttonBase
{
    public UILabel FriendsGradeLabel;
    public UILabel FriendsNameLabel;
    public UISprite HeadeIcon;
    public UISprite RankingBackIcon;
    public UILabel RankLabel;
    public UILabel VIPLevel;
    public UILabel WinRateNumLabel;
    public UILabel Lable;
    public GameObject VIPObject;
    public GameObject RecentLogin;
    public UILabel LoginTimeLabel;
    public UILabel LabelLoginTimeWord;
    public GameObject applyTime;
    public UILabel applyTimeLabel;
    public UILabel LabeapplyTimeWord;

    private int FriendsId;
    private bool IsClickFriendsButton;

    private LanguageManager str = GameManager.GetInstance().LanguageManager;
    /// <summary>
    /// Field initialisers run once when the component is constructed, so serverTime is a snapshot
    /// and later changes to friendData.server_time do not reach existing buttons.
    /// </summary>
    private int serverTime = GameManager.GetInstance().Friendmanager.friendData.server_time;


    public string  GetFriendName()
    {
        return FriendsNameLabel.text;
    }
    public int GetFriendId()
    {
        return FriendsId;
    }

    /// <summary>
    /// 初始化好有按钮
    /// </summary>
    /// <param name="netFriendData"></param>
    public void InitFriendsButton(FriendInfo netFriendData)
    {
        FriendsGradeLabel.text = "lv. "+ netFriendData.level.ToString();
        FriendsNameLabel.text = netFriendData.name.ToString();
        HeadeIcon.spriteName = netFriendData.head_id.ToString();
        WinRateNumLabel.text = netFriendData.win_rate.ToString() + "%";
        isVIP(netFriendData);
        // The id is cast to int and is what GetFriendId returns.
        FriendsId = (int)netFriendData.id;
        RankGoldIcon(netFriendData);
    }

    /// <summary>
    /// 显示最近登录
    /// </summary>
    /// <param name="timeLogin"></param>
    public void ShowLoginTime(FriendInfo timeLogin)
    {  
        RecentLogin.gameObject.SetActive(true);
        int sLoginTime = timeLogin.logined_time;
        // Seconds elapsed: server 10000 and login 2800 give 7200, in the hour band, shown as 7200
        // / 3600 = 2 with the "@FriendsTime3" text. A negative gap lands in the first band.
        int intValue = serverTime - sLoginTime;
        if(intValue < 60){
            LoginTimeLabel.text = str.GetLanguageByName("@FriendsTime1");
        }else if (60 <= intValue && intValue < 3600)
        {
            LoginTimeLabel.text = (intValue/60).ToString() + str.GetLanguageByName("@FriendsTime2");
        }else if(3600 <= intValue && intValue < 86400) {
            LoginTimeLabel.text = (intValue/3600).ToString() + str.GetLanguageByName("@FriendsTime3");
        }else if(86400 <= intValue && intValue < 2592000) {
            LoginTimeLabel.text = (intValue/86400).ToString() + str.GetLanguageByName("@FriendsTime4");
        }else if(2592000 <= intValue && intValue < 31536000) {
            // Integer division drops the remainder, so 119 seconds shows 1 minute and 59 days
            // shows 1 month.
            LoginTimeLabel.text = (intValue/2592000).ToString() + str.GetLanguageByName("@FriendsTime5");
        }else if(intValue >= 31536000) {       
            LoginTimeLabel.text = (intValue/31536000).ToString() + str.GetLanguageByName("@FriendsTime6");
        }  
    }

    /// <summary>
    /// 给好友排名带金牌、银牌、铜牌圆形icon
    /// </summary>
    /// <param name="netData"></param>
    private void RankGoldIcon(FriendInfo netData)
    {
        // Ranks 1 to 3 get the gold background, 4 to 10 silver, 11 to 100 bronze; rank 0, negative
        // or above 100 hides the background but still prints the number.
        int netNum = netData.rank;
        if(0 < netNum && netNum <= 3)
        {
            RankingBackIcon.GetComponent<UISprite>().spriteName = "RankGold";
            RankLabel.text = netData.rank.ToString();
        }else if(3 < netNum && netNum <= 10)
        {
            RankingBackIcon.GetComponent<UISprite>().spriteName = "Silver";
            RankLabel.text = netData.rank.ToString();
        }else if(10 < netNum && netNum <= 100)
        {
            RankingBackIcon.GetComponent<UISprite>().spriteName = "Bronze";
            RankLabel.text = netData.rank.ToString();
        }else if(100 < netNum || netNum <= 0){
            RankingBackIcon.gameObject.SetActive(false);
            RankLabel.text = netData.rank.ToString();
        }
    }

    /// <summary>
    /// 显示申请时间
    /// </summary>
    /// <param name="timeApply"></param>
    public void ShowapplyTime(FriendInfo timeApply)
    {
        applyTime.gameObject.SetActive(true);
        // Same bands as ShowLoginTime, tested from the largest down; apply_time is cast to int
        // before subtracting.
        int sApplyTime = (int)timeApply.apply_time;
        int intValue = serverTime - sApplyTime;
        if(intValue < 31536000)
        {
            if(intValue < 2592000)
            {
                if(intValue < 86400)
                {
                    if(intValue<3600)
                    {
                        if(intValue<60)
                        {
                            applyTimeLabel.text = str.GetLanguageByName("@FriendsTime1");
                        }else
                        {
                            applyTimeLabel.text = (intValue/60).ToString() + str.GetLanguageByName("@FriendsTime2");
                        }                           
                    }else
                    {
                        applyTimeLabel.text = (intValue/3600).ToString() + str.GetLanguageByName("@FriendsTime3");
                    }
                }else
                {
                    applyTimeLabel.text = (intValue/86400).ToString() + str.GetLanguageByName("@FriendsTime4");
                }
            }else
            {
                applyTimeLabel.text = (intValue/2592000).ToString() + str.GetLanguageByName("@FriendsTime5");
            } 
        }else
        {
            applyTimeLabel.text = (intValue/31536000).ToString() + str.GetLanguageByName("@FriendsTime6");
        }
    }

    public void ShowFriendsRequest()
    {
        Lable.gameObject.SetActive(true);
    }

    private void isVIP(FriendInfo vipTime)
    {
        // The badge shows only for unexpired VIP time with a level above 0, as "VIP" plus the
        // level, e.g. "VIP3".
        if (vipTime.VipTimeIsTimeOut() || vipTime.vip_level == 0)
        {
            VIPObject.gameObject.SetActive(false);
        }
        else
        {
            VIPObject.gameObject.SetActive(true);
            VIPLevel.text = "VIP" + vipTime.vip_level.ToString();
        }
    }

    

    /// <summary>
    /// 点击按钮响应事件
    /// </summary>
    public override void DoClickEvent()
    {
        // fatherWindow is cast to FriendsWindow and told which button was pressed before the tips
        // toggle runs.
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        FriendsWindow _friendsWindow = this.fatherWindow as FriendsWindow;
        _friendsWindow.SetCurrentClickFriendButton(this);
        FriendsButtonHandle();   
    }

    /// <summary>
    /// 点击响应事件
    /// </summary> 
    private void FriendsButtonHandle()
    {
        // The flag is read before it flips: the first click sends ShowDistinctionTips(true), the
        // second false, and so on. It is per button, so the first click on any button always sends
        // true.
        ShowFriendsWindowTips();
        IsClickFriendsButton = !IsClickFriendsButton;
    }

    /// <summary>
    /// 跳转到新手引导、开火神炮、删除好有的提示框
    /// </summary>
    private void ShowFriendsWindowTips()
    {
        if (!IsClickFriendsButton)
        {
            (this.fatherWindow as FriendsWindow).ShowDistinctionTips(true);
        }else
        {
             (this.fatherWindow as FriendsWindow).ShowDistinctionTips(false);
        }
    }
}
