/*
 * Fills the header panel describing one other player in one of two modes. The garden mode shows
 * the friend's watering count against the maximum for their level, and the territory mode shows
 * the local challenge count out of 10 with an add-challenges button. Both set avatar, level, name,
 * the icon beside the progress bar and a VIP badge that is hidden once the VIP time has run out.
 */
using System;
using UnityEngine;

/// <summary>
/// 好友UI类
/// </summary>
public class FriendTitleWindow : NGUI_windowBase
{
    /// <summary>
    /// 好友头像
    /// </summary>
    public UISprite FriendIcon;

    /// <summary>
    /// 好友等级
    /// </summary>
    public UILabel FriendGrade;

    /// <summary>
    /// 好友名称
    /// </summary>
    public UILabel FriendName;

    public UILabel ShowInfoNumLable;
    public UISlider ShowInfoSlider;
    public UISlider ChallengeTime;
    public UISprite VipSprite;
    public UIButton AddChallengeTimesButton;
    public UISprite ShowInfoSprite;

    /// <summary>
    /// Set only by the territory overload; callers invoke it with a new challenge count to refresh
    /// the label and slider without re-initialising.
    /// </summary>
    public System.Action<int> OnShowInfoChangeEvent;
    private System.Action onClickAddChallengeTimesEvent;

    /// <summary>
    /// 用好友n的具体信息 更新界面
    /// </summary>
    /// <param name="friendInfoData"> 好友信息</param>
    /// <param name="waterTimes">浇水次数</param>
    public void InitFriendTitleWindow(FriendInfo friendInfoData, int waterTimes)
    {        
        // The add-challenges button is hidden in this mode. Bar example: waterTimes 3 with
        // MaxWaterTimes 10 shows "3/10" and fills 0.3.
        FriendIcon.spriteName = friendInfoData.head_id.ToString();
        FriendGrade.text = friendInfoData.level.ToString();
        FriendName.text = friendInfoData.name;
        this.ShowInfoSprite.spriteName = "Watering";

        if (this.AddChallengeTimesButton != null)
        {
            this.AddChallengeTimesButton.gameObject.SetActive(false);
        }
              
        // 好友VIP
        if (friendInfoData.VipTimeIsTimeOut())
        {
            this.VipSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            this.VipSprite.transform.parent.gameObject.SetActive(true);
            VipSprite.spriteName = friendInfoData.vip_level.ToString();
        }

        // 进度条
        UserGradeInfo limitInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(friendInfoData.level);

        // With no limit info for the friend's level, the label and slider keep their previous
        // values.
        if (limitInfo != null)
        {
            ShowInfoNumLable.text = waterTimes + "/" + limitInfo.MaxWaterTimes;

            // A maximum of 0 shows an empty bar instead of dividing by zero.
            if (limitInfo.MaxWaterTimes == 0)
            {
                ShowInfoSlider.sliderValue = 0;
            }
            else
            {
                ShowInfoSlider.sliderValue = waterTimes * 1.0f / limitInfo.MaxWaterTimes;
            }
        }
    }

    /// <summary>
    ///  根据用于侵略攻击 更新界面
    /// </summary>
    /// <param name="territoryInfo">领地信息</param>
    public void InitFriendTitleWindow(OccupyTerritoryInfo territoryInfo, System.Action onClickAddChallengeTimesEvent)
    {
        FriendIcon.spriteName = territoryInfo.user_face.ToString();
        FriendGrade.text = territoryInfo.user_grade.ToString();
        FriendName.text = territoryInfo.user_nickname;
        this.ShowInfoSprite.spriteName = "Heart";

        TerritoryControl control = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
        // The count comes from TerritoryControl with a fixed maximum of 10: 4 challenges show
        // "4/10" and fill 0.4.
        this.ShowInfoNumLable.text = control.TerritoryChallengTimes + "/10";

        this.ShowInfoSlider.sliderValue = control.TerritoryChallengTimes / 10f;

        this.OnShowInfoChangeEvent = new System.Action<int>((valueChange) =>
        {
            this.ShowInfoNumLable.text = valueChange + "/10";

            this.ShowInfoSlider.sliderValue = valueChange / 10f;
        });

        if (territoryInfo.IsTerritoryPlayerVIPTimeOut())
        {
            this.VipSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            this.VipSprite.transform.parent.gameObject.SetActive(true);
            VipSprite.spriteName = territoryInfo.vip_grade.ToString();
        }

        // Assigning onClick replaces any earlier handler, so repeated calls don't stack listeners
        // and the latest callback is the one used.
        UIEventListener.Get(AddChallengeTimesButton.gameObject).onClick = obj =>
        {
            if (onClickAddChallengeTimesEvent != null)
            {
                onClickAddChallengeTimesEvent.Invoke();
            }
        };
    }

	/// <summary>
	/// No name gets handling beyond the base class; "Button_AddCount" is matched but does nothing,
	/// its click being served by the listener set in the territory overload.
	/// </summary>
	public override void buttonEventBase (string gameObjName)
	{
        base.buttonEventBase(gameObjName);

        switch (gameObjName)
        {
            case "Button_AddCount":
                break;
            default:
                break;
        }
	}
}
