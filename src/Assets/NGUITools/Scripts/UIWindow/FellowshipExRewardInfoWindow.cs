/*
 * Shows one spending-reward tier. FellowshipExpenseRewardWindow creates each row and calls
 * InitExContent, which fetches the shared FellowshipWindowControl, stores the award, sets the
 * status sprite and fills the label with the tier's amount. It then creates one "ExAward" child
 * per content entry under expenseTable_root and asks the table to lay them out. When the shared
 * expense data has can_get set to 1, it also raises the control's canGet flag, which every tier
 * shares.
 */
using UnityEngine;

public class FellowshipExRewardInfoWindow : MonoBehaviour
{
	public UILabel DescribeInfo;
	public UITable exContent;
	private int Money;
	public ExpenseAward expenseAward;
	private FellowshipWindowControl FScon;
	public UISprite getState;
	public GameObject expenseTable_root;
	
	public void InitExContent(ExpenseAward item)
	{
		FScon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		expenseAward = item;
		
		InitContntData();
		InitUITable();
	}
	/// <summary>
    /// 初始化每一项奖励的信息
    /// </summary>	
	private void InitContntData()
	{
		// Only raises the flag to 1. Any other can_get leaves canGet as it was, so once any tier
		// sets it, this code never lowers it.
		if(FScon.expenseRewardData.can_get==1)
		{
			FScon.canGet = 1;	
		}
		
		SetAwardGetState();
		Money =expenseAward.num;
		DescribeInfo.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityXFJL01",Money.ToString(),string.Empty,string.Empty,string.Empty,string.Empty);
	}
	/// <summary>
    /// 初始化每一项对应的奖品
    /// </summary>			
	private void InitUITable()
	{	
		foreach(Content cItem in expenseAward.content)
		{
			GameObject go = GameManager.GetInstance().NGUIManager.CreateNGUIWindow ("ExAward");			
			go.transform.parent = expenseTable_root.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<FellowshipoExAwardInfo>().InitAwardInfo(cItem.id,cItem.num);	
		}
		exContent.repositionNow=true;
	}
	
	/// <summary>
    /// 每一项奖励领取或已领取或不可领取的状态显示
    /// </summary>		
	public void SetAwardGetState()
	{
		// Type 0 shows Finish and type 1 shows IsGet. Any other type leaves the sprite's active
		// state and name as the prefab or an earlier call left them.
		if(expenseAward.type==0)
		{
			this.getState.gameObject.SetActive(true);
			getState.spriteName="Finish";
		}
		else if(expenseAward.type==1)
		{
			this.getState.gameObject.SetActive(true);
		
			getState.spriteName="IsGet";
		}
	}
}
