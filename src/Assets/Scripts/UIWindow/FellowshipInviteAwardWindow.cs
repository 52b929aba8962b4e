/*
 * Shows the player's invite code and the list of invite-count rewards. Init fills the labels and
 * the code from the shared control's myInviteCodeData. InitAwardInfo clears the grid and creates
 * one FellowshipInviteOther row per i_info entry, recording the names of claimable rows in the
 * control's inviteAwardList. It then copies the first value of the control's list into
 * FellowshipWindow.invitePersonNum and calls initInviteAwardBtn.
 */
using UnityEngine;
using System.Collections;

public class FellowshipInviteAwardWindow : MonoBehaviour 
{
	public UILabel	 MyInviteCodeWord;
	public	UILabel	MyInviteCode;
	public	UILabel	Describe;
	public	UILabel	InviteCountWord;
	public	UILabel	InviteCount;
	public  UILabel	GetButtonWord;
	private FellowshipWindowControl FSCon;
	private	InviteOhterInfo invteOtherInfo;
	public  GameObject	InviteOhter_offset;
	public UIGrid offset_Table;
	
	private int isHandle=0;
	public void Init()
	{
			
		FSCon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		
		MyInviteCodeWord.text	=	GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQJL01");
		MyInviteCode.text=FSCon.myInviteCodeData.code;
		Describe.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@node0111");
		GetButtonWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@signWindow_GetReward");		
		InviteCountWord.text	=	GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQJL02");				
	}
	/// <summary>
    /// 初始化奖励信息
    /// </summary>
	public void InitAwardInfo(	InviteOhterInfo inviteOtherInfoData)
	{
		// isHandle is zeroed here and raised once below, so it is always 1 at the later check.
		isHandle=0;
		FSCon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		if(FSCon.inviteAwardList==null)
		{
			FSCon.inviteAwardList=new System.Collections.ArrayList();
		}
		
		NGUIManager.ClearUIGrid(this.offset_Table);		
		InviteCount.text=inviteOtherInfoData.i_num.ToString();
		int count=0;		
		int NoC=inviteOtherInfoData.i_info.Count;
		for(int i=0;i<NoC;i++)
		{
			GameObject go =  GameManager.GetInstance().NGUIManager.CreateNGUIWindow("FellowshipInviteOther");
			go.transform.parent=InviteOhter_offset.transform;
			go.transform.localPosition=Vector3.zero;
			go.transform.localScale=Vector3.one;
			go.name=SetNumName(count);
			go.GetComponent<FellowshipInviteAwardInfo>().InitInviteAwardInfo(inviteOtherInfoData.i_info[i]);
			// canGetAward was just set from the entry's status by InitInviteAwardInfo. Rows with
			// status 1 have their zero-padded name added to inviteAwardList.
			int isCan=go.GetComponent<FellowshipInviteAwardInfo>().canGetAward;
			
			if(isCan==1)
				FSCon.inviteAwardList.Add(go.name);
			
			count+=1;
		}
		
		isHandle=isHandle+1;
		offset_Table.repositionNow=true;
		FellowshipWindow fwin= GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
		
		if(FSCon.list==null)
		{
			FSCon.list=new System.Collections.ArrayList();
		}
		Debug.LogError("FSCon.list.Count === "+FSCon.list.Count);
		if(isHandle==1&&FSCon.list.Count>0)
		{			
			// list holds the invite_num values added by claimable rows while invitePersonNum was
			// -1. The first one, parsed back from its string form, becomes invitePersonNum.
			fwin.invitePersonNum=int.Parse(   FSCon.list[0].ToString());

		}
		fwin.initInviteAwardBtn();
	}
	
	/// <summary>
    /// 为了保证一定输进去的数据是可以排序的，所以找了几位数来添加，这样就会显示正常的顺序
    /// </summary>
	private string SetNumName(int count)
	{
		// Pads names to four digits so they sort in numeric order: 7 becomes 0007, 42 becomes 0042
		// and 512 becomes 0512. From 1000 up there is no padding, so 1234 stays 1234.
		if(count<10)
		{
			return "000"+count.ToString();	
		}
		else if(count<100)
		{
			return "00"+count.ToString();	
		}
		else if(count<1000)
		{
			return "0"+count.ToString();	
		}
		else
		{
			return count.ToString();
		}		
	}
}
