/*
 * Fills one recharge reward entry: its claim stamp, a description chosen by the active tab, and a
 * table of tool items. InitUI looks up the fellowship control and runs InitActivityState first,
 * which also records the claim state on that shared control. It then runs InitUITable, which
 * rebuilds the tool table and asks FellowshipWindow to refresh its claim button.
 */
using UnityEngine;

public class FellowshipEachAwardInfo : MonoBehaviour {

	public UILabel Describet;		// 描述
	public UITable RewardContent;		// 奖励内容
	
	public FellowShip_RechargeGiftInfo RechargeGiftInfo;
	public FellowshipRewardInfo RechargeRawarInfo;
	private int Money;			// 满足充值
	private int AlreadyGetCount;	//已经领取
	private int CanGetCount;		//总共领取

	public UISprite getAwardState;// 是否领取
	
	public GameObject rg_table_root;
    public FellowshipWindowControl FScon;
	public void InitUI(FellowshipRewardInfo item,TagBtn tagBtn)
	{
       
		FScon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		RechargeRawarInfo = item;
		
		InitActivityState(tagBtn);
		InitUITable();
	}
	
	// 初始化该条活动状态
	private void InitActivityState(TagBtn tagBtn)
	{
		Debug.LogError("You click the tagBtn：" + tagBtn + "，and the can is:"+RechargeRawarInfo.can);
		Debug.LogError("this type ="+RechargeRawarInfo.type);
		// A can value of 1 marks the entry as claimable. The control's canGet becomes 1 unless it
		// is -1, and the entry type is added to the control's type list, which is created on first
		// use.
		if(RechargeRawarInfo.can == 1) // 可以领取
		{
			//0:未达到可领取,1:可领取,2:已领取-1:活动中初始化状态
			if(FScon.canGet !=-1){
				FScon.canGet=1;
			}
            if (FScon.type == null)
            {
                FScon.type = new System.Collections.Generic.List<int>();
            }
            FScon.type.Add(RechargeRawarInfo.type);
            Debug.LogError("this FSCON type ="+RechargeRawarInfo.type);

                getAwardState.gameObject.SetActive(true);
			getAwardState.spriteName="Finish";
		}
		else if(RechargeRawarInfo.can == 2) // 已领取
		{
            FScon.alreadyGet = 2 ;
			getAwardState.gameObject.SetActive(true);
			getAwardState.spriteName="IsGet";
		}
		
		Money = RechargeRawarInfo.money;
		Debug.LogError(this.name+"   money::"+Money);
		AlreadyGetCount = RechargeRawarInfo.h_count;
		CanGetCount = RechargeRawarInfo.t_count;
		
		
		
		// btn1 shows the amount, the count already claimed and the total count; btn2 and btn4 show
		// only the amount; other tabs leave the text unchanged.
		switch(tagBtn)
		{
		case TagBtn.btn1:
			Describet.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityCZSL01",Money.ToString(),
			                                                                             AlreadyGetCount.ToString(),CanGetCount.ToString());
			break;
		case TagBtn.btn2:
			Describet.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityXSCZ02",Money.ToString());
			break;
		case TagBtn.btn4:
			Describet.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityLJCZ01",Money.ToString());
			break;
		}
	}
		
		private void InitUITable()
		{	
		
		
			NGUIManager.ClearUITable(this.RewardContent);
		
			foreach( Content item in  RechargeRawarInfo.tools)
			{
				GameObject award = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("RGaward");
				award.transform.parent = rg_table_root.transform;
				award.transform.localPosition = Vector3.zero;
				award.transform.localScale = Vector3.one;
				award.GetComponent<FellowshipAwardGoods>().InitUI(item.id,item.num);
			}
			
			RewardContent.repositionNow = true;
			
			// This needs an object named FellowshipWindow in the scene, and the claim button is
			// refreshed each time an entry's table is filled.
			FellowshipWindow timeOver = GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
			timeOver.InitGetAwarBtn();
		}
	
}
