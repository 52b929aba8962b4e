/*
 * Shows the garden's accumulated reward and lets the player claim it. InitGardenRewardWindow fills
 * the labels from a GardenReward and from the VIP caps for the given garden level. It also binds a
 * press-and-hold tip on the money button. Claiming goes through GardenWindowControl; on success
 * the gold and boxes are added locally and every label is reset to zero.
 */
using UnityEngine;

public class GardenRewardWindow : NGUI_windowBase
{
    public UILabel RewardGold;
    public UILabel RewardTreasure;
    public UILabel SelfGold;
    public UILabel FriendGold;
	public UILabel TotalGold;
    public UIPanel TipsPanel;
    public GameObject MoneyButton;
    /// <summary>
    /// True while the tip panel's show or hide tween is running; ShowTips sets it, and either
    /// finish callback clears it.
    /// </summary>
    bool isScaling;
    GardenReward gardenRewardInfoData;
	int gardenLevel;

    /// <summary>
    /// 请传入正确的花园奖励数据
    /// </summary>
    /// <param name="gardenReward"></param>
    public void InitGardenRewardWindow(GardenReward gardenReward,int gardenLevel)
    {
		this.gardenLevel=gardenLevel;
        SetWindowCollider();
        gardenRewardInfoData = gardenReward;
		GardenWindowControl gardenControl=(GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>()) as GardenWindowControl;
		// Without a VIP entry for this level, the two capped labels keep their current text.
		if(gardenControl.GetGardenVipInfo(gardenLevel)==null)
		{
			Debug.LogError("花园等级为"+ gardenLevel+"的没有对应配置，请检查");
		}
		else
		{
            RewardGold.text = gardenReward.t_money + "/" + gardenControl.GetGardenVipInfo(gardenLevel).MaxMoney;
            RewardTreasure.text = gardenReward.box + "/" + gardenControl.GetGardenVipInfo(gardenLevel).MaxBox;
		}
        // Gold split: t_money 500 with w_money 120 shows 380 as the player's own, 120 from friends
        // and 500 in total.
        SelfGold.text =(gardenReward.t_money - gardenReward.w_money).ToString();
        FriendGold.text = gardenReward.w_money.ToString();
        TotalGold.text = gardenReward.t_money.ToString();
        BindTipsFunction();
    }

    private void ShowScaleTipsFinish()
    {
        isScaling = false;
		Debug.LogError("ShowScaleTipsFinish");
    }
    
    private void HideScaleTipsFinish()
    {
        TipsPanel.alpha = 0;
        isScaling = false;
        
    }

    private void ShowTips()
    {
        if (isScaling)
            return;
        isScaling = true;
        // The panel starts at a tenth of full size, fully opaque, and bounces up to full size in
        // 0.3 seconds; a press while a tween is running is ignored.
        TipsPanel.transform.localScale = Vector3.one * 0.1f;
        TipsPanel.alpha = 1;
        iTween.ScaleTo(TipsPanel.gameObject, 
                                iTween.Hash("scale", Vector3.one,
                                            "time", 0.3f,
                                            "easeType", iTween.EaseType.easeOutBack,
                                            "oncompletetarget", this.gameObject,
                                            "oncomplete", "ShowScaleTipsFinish"));
    }

    private void HideTips()
    {
        // Shrinks the panel to a fifth of full size; the finish callback then hides it by setting
        // its alpha to 0.
        iTween.ScaleTo(TipsPanel.gameObject, 
               iTween.Hash("scale",            Vector3.one * 0.2f,
                           "time",           0.3f,
                           "easeType",       iTween.EaseType.easeInQuart,
                           "oncompletetarget", this.gameObject,
                           "oncomplete", "HideScaleTipsFinish"));
    }

    //绑定tips
    void BindTipsFunction()
    {
        UIEventListener.Get(MoneyButton).onPress = delegate(GameObject go, bool isPress)
        {
            if (isPress)
            {
                ShowTips();
            }
            else
            {
                HideTips();
            }
        };
    }

	public override void buttonEventBase (string gameObjName)
	{
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
		{
			case "ReceiveRewardButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
			    GardenWindowControl gardenControl=(GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>()) as GardenWindowControl ;
                // Gold and boxes are credited only in the success callback, using the amounts
                // stored at init.
                gardenControl.RequestGetGardenAward(delegate(object obj)
                {
					//领取成功之后
					//加点数
					GameManager.GetInstance().PlayerManager.playerInfo.gold_count+=gardenRewardInfoData.t_money;
					GameManager.GetInstance().WareHouseManager.AddTool(2041,gardenRewardInfoData.box);
					RewardGold.text = 0+ "/" + gardenControl.GetGardenVipInfo(gardenLevel).MaxMoney;
                    RewardTreasure.text = 0 + "/" + gardenControl.GetGardenVipInfo(gardenLevel).MaxBox;
                    SelfGold.text = 0.ToString();
                    FriendGold.text = 0.ToString();
                    TotalGold.text = 0.ToString();
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden019"));		
                });
			break;
			
			case "CloseButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
				HideWindow(true);
			break;
		}
	}
}
