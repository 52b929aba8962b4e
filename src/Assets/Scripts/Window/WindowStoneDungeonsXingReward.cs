/*
 * Star reward window for the current stone dungeon chapter. InitUIData gathers that chapter's
 * reward entries from FuBenManager, fills the star count and progress bar, marks the six reward
 * boxes by state, then selects box 0. Clicking a box calls InitAwardData to show its two reward
 * tools and set the receive button. Claiming opens RewardWindow with the selected rewards; on OK
 * it adds them to the warehouse and sends the claim request for the chapter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class WindowStoneDungeonsXingReward : NGUI_windowBase {
	public UISlicedSprite QuYuLabel;
	public GameObject[] boxs = new GameObject[6];
	public GameObject[] awardtools = new GameObject[2];
	public UIButton ReceiveButton;
	public UILabel xingNumLabel;
	public UISlicedSprite ProgressBar;

	public UILabel clickshowaward;
	public UILabel ToBuying;

	Dictionary<int, StoreFuBenRewardInfo> awardDict;
	/// <summary>
	/// Rewards whose chaperid matches the current chapter, in the dictionary's enumeration order;
	/// box i shows entry i.
	/// </summary>
	List<StoreFuBenRewardInfo> currentawardinfo;

	/// <summary>
	/// Per-box state: 1 shows the Geted marker and disables the button, 2 hides Geted and leaves
	/// the box claimable, 3 hides both markers and disables the button.
	/// </summary>
	List<int> awardState;
	public List<RewardToolInfo> RewardTools;
	
	
	public void InitUIData(List<int> AwardState,int starNum){
		awardDict = GameManager.GetInstance().FuBenManager.GetStoreFuBenRewardDict();
		if(awardDict == null){
			Debug.Log("awardDict is  null");
		}
		else{
			Debug.Log("awardDict is not null");
		}
		foreach(StoreFuBenRewardInfo item in awardDict.Values){
			if(item.chaperid == GameManager.GetInstance().FuBenManager.GetChatperID()){
				if(currentawardinfo == null){
					currentawardinfo = new List<StoreFuBenRewardInfo>();
					currentawardinfo.Add(item);

				}

				else{
					currentawardinfo.Add(item);
				}
			}
		}
		Debug.Log("currentawardinfo.Count::::"+currentawardinfo.Count);
		awardState = new List<int>();
		// Holds the caller's list itself, not a copy, so later changes the caller makes are
		// visible here.
		awardState = AwardState;
		QuYuLabel.spriteName = GameManager.GetInstance().FuBenManager.GetChatperID().ToString();
		xingNumLabel.text = starNum.ToString();

		clickshowaward.text =GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons18");

		ToBuying.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@onermb001");

		// The bar width is 650 times starNum / 36; for example, 18 stars give 0.5 and a width of
		// 325.
		float progress = starNum/36.0f;
		Debug.Log("progress  "+progress+ "starNum"+ starNum);

		ProgressBar.transform.localScale = new Vector3(650*progress,28,1) ;

		// AwardState needs at least six entries. Each case also sets the receive button, but the
		// InitAwardData(0) call at the end overwrites that with box 0's state.
		for(int i = 0; i < 6; i++){
			switch(AwardState[i]){
				case 1:
					UISlicedSprite[] slices = boxs[i].GetComponentsInChildren<UISlicedSprite>();
					foreach(UISlicedSprite slice in slices){
						if(slice.name.Equals("Arrow")){
							slice.enabled = false;
						}
						if(slice.name.Equals("Geted")){
							slice.enabled = true;
						}
					}

				    ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan1";
					ReceiveButton.GetComponent<BoxCollider>().enabled = false;
					break;
				case 2:
					UISlicedSprite[] notGeted = boxs[i].GetComponentsInChildren<UISlicedSprite>();
					foreach(UISlicedSprite slice in notGeted){
						if(slice.name.Equals("Geted")){
							slice.enabled = false;
						}
					}
					ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan2";
					break;
				case 3:
					UISlicedSprite[] geted = boxs[i].GetComponentsInChildren<UISlicedSprite>();
					foreach(UISlicedSprite slice in geted){
						if(slice.name.Equals("Geted")){
							slice.enabled = false;
						}
						if(slice.name == "Arrow"){
							slice.enabled = false;
						}
					}
				    ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan0";
					ReceiveButton.GetComponent<BoxCollider>().enabled = false;
					break;
			}
		}
		InitAwardData(0);
	}
	
	private static Dictionary<string,int> nl;
	
	/// <summary>
	/// Highlights the chosen box in white and grays the other five. It then rebuilds RewardTools
	/// from the first two Reward entries of currentawardinfo[index], which must therefore hold at
	/// least two.
	/// </summary>
	private void InitAwardData(int index){
		boxs[index].transform.FindChild("Background").GetComponent<UISlicedSprite>().color = Color.white;
		for(int i = 0; i < 6; i++){
			if(i != index){
				boxs[i].transform.FindChild("Background").GetComponent<UISlicedSprite>().color = Color.gray;
			}
		}
		if(RewardTools!=null&&RewardTools.Count>0){
			RewardTools.Clear();
			RewardTools = null;
		}
		// A fresh list is made every time, so RewardTools only ever holds the selected box's two
		// rewards.
		RewardTools = new List<RewardToolInfo>();
		for(int i = 0; i < 2 ; i++){
			ToolInfo info = GameManager.GetInstance().ToolManager.GetToolInfoByID(currentawardinfo[index].Reward[i].id); 		
			RewardToolInfo rew = new RewardToolInfo();
			rew.id =currentawardinfo[index].Reward[i].id;
			rew.amount = currentawardinfo[index].Reward[i].amount;
			RewardTools.Add(rew);
			awardtools[i].GetComponentInChildren<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(info.Toolid);
			UILabel[] labels = awardtools[i].GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels){
				if(label.name.Equals("Name")){
					label.text = info.ToolName;
				}
				if(label.name.Equals("Num")){
					label.text = "x" + currentawardinfo[index].Reward[i].amount;
				}
			}
		}
		// Unlike the loop in InitUIData, state 2 here also re-enables the button collider, since
		// an earlier selected box may have disabled it.
		switch( awardState[index]){
		case 1:
			ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan1";
			ReceiveButton.GetComponent<BoxCollider>().enabled = false;
			break;
		case 2:
			ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan2";
			ReceiveButton.GetComponent<BoxCollider>().enabled = true;
			break;
		case 3:
			ReceiveButton.GetComponentInChildren<UISlicedSprite>().spriteName = "duihuan0";
			ReceiveButton.GetComponent<BoxCollider>().enabled = false;
			break;
		}
	}
	
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		Debug.Log(gameObjName);
		switch(gameObjName){
			case"Box01":
				InitAwardData(0);
			break;
		
			case"Box02":
				InitAwardData(1);
			break;
			
			case"Box03":
				InitAwardData(2);
			break;
			
			case"Box04":
				InitAwardData(3);
			break;
			
			case"Box05":
				InitAwardData(4);
			break;
			
			case"Box06":
				InitAwardData(5);
			break;
			case"ButtonAddMoney":
				TitleWindowControl control=GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
				// A positive VIP_endtime picks the VIP info window; otherwise the non-VIP one
				// opens.
				if(GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime>0)
				{
					control.PlayerVipInforWindow();
				}
				else
				{
					control.PlayerNotVipInforWindow();
				}
				break;
			// The rewards come from the currently selected box, but the claim request sends only
			// the chapter id. Tools are added to the warehouse locally before the request is sent.
			case"ButtonGetRewards":
				GameObject rewardWinObj = 	GameManager.GetInstance().NGUIManager.OpenWindow("RewardWindow");
				rewardWinObj.GetComponent<RewardWindow>().InitRewadWindow(RewardTools,null,false);
				rewardWinObj.GetComponent<RewardWindow>().OnClickOkEvent=()=>{
					for(int i=0 ; i<RewardTools.Count ; i++){
						MyToolInfo tool = new MyToolInfo(RewardTools[i].id,RewardTools[i].amount);
						GameManager.GetInstance().WareHouseManager.AddTool(tool);
					}
					GameManager.GetInstance().FuBenManager.SendStoreFuBenGetAward(GameManager.GetInstance().FuBenManager.GetChatperID());
				};
				break;
			case"ButtonClose":
				HideWindow();
				break;
		}
	}
}
