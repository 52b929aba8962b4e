/*
 * Fills a recharge-gift panel for one tab button. init does nothing unless the shared control's
 * isOpen is set. Otherwise it labels the current and previous activity buttons, formats the start
 * and end times through the control's getTime and stores has_old on the control. It then picks the
 * description by tab, sets the state icon from is_on, and has InitEachAwardInfo build one
 * "RGContent" row per reward under gr_root.
 */
using UnityEngine;

public class FellowshipRechargeGiftWindow : MonoBehaviour
{
	public UIGrid content;
	public UILabel  DescribeTime;
	public UILabel 	Describe;
	protected ActivityType activityType;
	public	UIButton	CurrentActivity;
	public  UIButton	LastActivity;
	public TagBtn	tempBtn;
	private	FellowShip_RechargeGiftInfo  RechargeGift;
	private	FellowshipRewardInfo  currentEachAward;
	private	FellowshipWindowControl FScon;		
	public UISprite ActivityStateIcon;
	
	public GameObject gr_root;
	

	public void init(TagBtn tagBtn,FellowShip_RechargeGiftInfo FSdata)
	{
		FScon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		
			
		if(FScon.isOpen)
		{
			string info=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityGeneral01");
			string I = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityGeneral02");
			this.CurrentActivity.GetComponentInChildren<UILabel>().text=info;
			this.LastActivity.GetComponentInChildren<UILabel>().text=I;
			string Start_Time=FScon.getTime(FSdata.start);
			string End_Time=FScon.getTime(FSdata.end);
			FScon.has_old=FSdata.has_old;//是否有上期 1.有 0.没有
			
			int is_on=FSdata.is_on;//- 是否进行中 1:进行中 2:已经结束 3:未到开启时间
			
			// Only btn1, btn2 and btn4 are handled. Any other tag leaves Describe and tempBtn at
			// their earlier values, and that tempBtn is still passed to InitEachAwardInfo.
			switch(tagBtn)	
			{
			//首次充值按钮信息初始化
			case TagBtn.btn1:			
				
				tempBtn=TagBtn.btn1;		
				Describe.text=      GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityCZSL02");
				
				break;
				
			case TagBtn.btn2:
				tempBtn=TagBtn.btn2;
				
				Describe.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityXSCZ01",FSdata.topup_total.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
				
				break;
			case TagBtn.btn4:
				tempBtn=TagBtn.btn4;
				Describe.text=      GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityLJCZ02");
				break;				
			}
			
			DescribeTime.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityCZLB01",Start_Time,End_Time,string.Empty,string.Empty,string.Empty);
			Debug.LogError("time:::::::::::::::::::::::::::"+DescribeTime.text);
			// is_on 1 shows Proceess, while 2 (ended) and 3 (not yet open) both show End. Other
			// values keep the previous sprite.
			switch(is_on)
			{
			case 1:
					
				ActivityStateIcon.spriteName="Proceess";
				break;		
			case 2:		
				ActivityStateIcon.spriteName="End";	
				break;
			case 3:
				ActivityStateIcon.spriteName="End";
				
				break;
				
			}
			
			
			
			InitEachAwardInfo(tempBtn,FSdata);
			
		}
	}
	
	
	
	/// <summary>
    /// 初始化每一项充值奖励的信息
    /// </summary>
	private void  InitEachAwardInfo(TagBtn tagBtn,FellowShip_RechargeGiftInfo FSdata)
	{
		NGUIManager.ClearUIGrid(this.content);
		int	count=0;
		// Rows are added in reverse: awardCount walks down from the last index while count names
		// the children upward. With 3 rewards, the child named from count 0 gets reward[2] and the
		// one named from count 2 gets reward[0].
		int awardCount=FSdata.reward.Count-1;
		for(int i=0;i<FSdata.reward.Count;i++)
		{
			GameObject go = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("RGContent");
			go.transform.parent=gr_root.transform;
			go.transform.localPosition=Vector3.zero;
			go.transform.localScale=Vector3.one;
			go.name=FScon.SetNumName(count);		
			go.GetComponent<FellowshipEachAwardInfo>().InitUI(FSdata.reward[awardCount],tagBtn);
			count+=1;
			awardCount-=1;
		}

		Reposition();
	}	

	public void Reposition()
	{
		// The NGUI grid lays out its children on its next update, after every row exists.
		content.repositionNow=true;
	}
}
