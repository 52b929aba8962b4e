/*
 * Shows one row of the invite-reward list. InitInviteAwardInfo stores the InviteNumInfo, shows the
 * invite count and applies the status through SetAwardState. It also sets the icon and amount from
 * the row's tools, gives the tool id to the FellowshipInviteOtherAward on the icon for its hold
 * tooltip, and asks FellowshipMananger for the player's invite code. SetAwardState also writes the
 * shared control's canGet and list, which FellowshipInviteAwardWindow reads after all rows are
 * built.
 */
using UnityEngine;
using System.Collections;

public class FellowshipInviteAwardInfo : MonoBehaviour 
{
	public UILabel	successInviteWord;
	public UILabel	InviteNum;
	public UITexture  awardIcon;
	public UILabel awardNum;
	public UISprite state;
	private		FellowshipInviteOtherAward	inviteOtherAward;
	
	private int toolID;
	private	FellowshipWindowControl			FScon;	
	
	public int canGetAward;
	private FellowshipWindow fellowshipWin =	null;
	
	private InviteNumInfo inviteInfo;
	
	private int isHanddel=0;
	
	public void InitInviteAwardInfo(InviteNumInfo item)
	{
		inviteInfo =item;	
		FScon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		fellowshipWin=GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();			
		
		successInviteWord.text=	GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQJL03");
		InviteNum.text =item.invite_num.ToString();
		canGetAward=item.status;
		SetAwardState();

		// Each pass overwrites the icon, the amount and toolID, so with several tools the row
		// shows only the last one.
		foreach(AwardTool toolitem in item.tools)
		{
			toolID=toolitem.id;
			int countNum=toolitem.amount;
			Texture2D newToolTex=GameManager.GetInstance().ToolManager.GetIconByToolID(toolID);	
			if(this.awardIcon!=null)
			{
				awardIcon.mainTexture=newToolTex;			
			}
			else
			{
				Debug.LogError("awardIcon is null!");
			}
			if(awardNum!=null)
			{				
				awardNum.text=countNum.ToString();				
			}
			else
			{
				Debug.LogError("awardNum is null!");
			}	
		}
		
		inviteOtherAward=awardIcon.GetComponent<FellowshipInviteOtherAward>();
		inviteOtherAward.InitData(toolID);
		
		GameManager.GetInstance().FellowshipMananger.GetMyInviteCode();
		
		isHanddel=isHanddel+1;
	}
	/// <summary>
    /// 设置奖品领取与未领取的状态  canGet字段 ：1.可领取，2已领取，3不可领取
    /// </summary>
	private void SetAwardState()
	{
		Debug.LogError("奖品是否可领取的状态：："+canGetAward);
		Debug.LogError("奖品是否可领取的状态FScon.canGet：："+ FScon.canGet);
		// Status 1 always calls setCanGet(1). Statuses 2 and 3 call setCanGet only while
		// FScon.canGet is not 1, so a claimable row is not overridden by later claimed or locked
		// rows.
		switch(this.canGetAward)
		{
		case 1:
			FScon.setCanGet(1);
			// While the window's invitePersonNum is -1, each claimable row appends its invite_num
			// to FScon.list, which is created on first use.
			if(fellowshipWin.invitePersonNum==-1)
			{
				if(FScon.list==null)
				{
					FScon.list=new System.Collections.ArrayList();
				}	
				FScon.list.Add(inviteInfo.invite_num);
			}
			
			
			this.state.gameObject.SetActive(true);
			this.state.spriteName="Finish";
			break;
		case 2:
			if(FScon.canGet!=1)
			{
				FScon.setCanGet(2);		
			}
			Debug.LogError("奖品是否可领取的状态FScon.getCanGet：："+FScon.getCanGet());
			this.state.gameObject.SetActive(true);
			this.state.spriteName="IsGet";
			break;
		case 3:
			if(FScon.canGet!=1)
			{
				FScon.setCanGet(3);
			}
			this.state.gameObject.SetActive(false);			
			break;
		}
	}
	
	/// <summary>
    /// 奖励可能已被他人抢先使用邀请码领取，此时将状态重置为已领取
    /// </summary>
	public void ResetData()
	{
		// Status 2 shows the IsGet sprite and, unless FScon.canGet is already 1, calls
		// setCanGet(2).
		canGetAward=2;	
		SetAwardState();
	}
}
