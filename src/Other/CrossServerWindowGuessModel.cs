/*
 * Lets the player bet on one side of a cross-server match group at one of three tiers. Init picks
 * that side's id from the group, reads the group id from a static field on CrossServerGuessWindow,
 * and shows the reward tool and the two tier costs. Button handling checks the RMB balance and,
 * for the top tier, VIP level and end time; when VIP falls short it opens
 * CrossServerWindowGuessTop instead. Otherwise OnGuessEvent sends request 1052. Event_NetMessage
 * runs the stored success callback once the reply passes the manager's check, and that callback
 * refreshes cross-server data and closes this window and lastWindow.
 */
using System;
using System.Collections;
using UnityEngine;

public class CrossServerWindowGuessModel : NGUI_windowBase{

	/*
	 *  type : 1 普通 ； 2 高级 ；3 至尊
	 */


	int userID;
	int groupID;
	string reward;
	int cost1;
	int cost2;

	public GameObject RewardDescription;
	public UILabel rewardDescriptionLabel;
	public UILabel costLabel1;
	public UILabel costLabel2;
	public string amount;
	public string lastLineText;
	public string vip_tooID;
	public UILabel Desc;

	public void Init(CrossServerGuessGroupInfo aGroup,int type)
	{
		// A type of 1 bets on user_a; any other value bets on user_b.
		if (type == 1) {
			userID = aGroup.user_a.new_id;		
		} else {	
			userID = aGroup.user_b.new_id;	
		}		
		Desc.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess09");
		UnityEngine.Debug.Log("CurrentGuessGroupID:::"+CrossServerGuessWindow.CurrentGuessGroupID);
		// The group id comes from CrossServerGuessWindow.CurrentGuessGroupID rather than from
		// aGroup.
		groupID = CrossServerGuessWindow.CurrentGuessGroupID;
		UnityEngine.Debug.Log("groupID:::"+groupID);
		cost1 = aGroup.cost1;
		cost2 = aGroup.cost2;
		reward = aGroup.reward;		
		// The reward string is turned into a tool id by PVZ_XML_manager.GetValue, and that tool's
		// name and description fill the label after NGUI colour tags.
		ToolInfo reWard = GameManager.GetInstance().ToolManager.GetToolInfoByID(PVZ_XML_manager.GetValue(reward));
		rewardDescriptionLabel.text = "[46EA0C]"+reWard.ToolName+"\n";
		rewardDescriptionLabel.text +="[FFFFFF]"+reWard.ToolDescribe;
		costLabel1.text = aGroup.cost1.ToString();
		costLabel2.text = aGroup.cost2.ToString();
	}
	protected override void begin ()
	{
		base.begin ();
		RewardDescription.SetActive (false);
	}
	
	//窗口点击事件接口
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		
		if(gameObjName == "ButtonClose")
		{
			HideWindow(true);
			return;
		}
		
		if(gameObjName == "ButtonNormal")
		{
			OnGuessEvent(groupID,userID,1);
		}
		else if( gameObjName == "ButtonAdvance")
		{
			// The advanced tier is checked against cost1 and the top tier against cost2, both
			// before any request is sent; the normal tier has no client-side balance check.
			if(GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < cost1)
			{
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess11"));
			}
			else
			{
				OnGuessEvent(groupID,userID,2);
			}
		}
		else if( gameObjName == "ButtonTop")
		{
			int vip_level = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
			int vip_endtime = GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime;

			// No VIP, or a VIP end time of zero or less, opens the prompt in mode 2. VIP level 1
			// opens it in mode 1. Only level 2 or higher with enough RMB reaches the top-tier
			// guess.
			if(vip_level < 1 || vip_endtime <= 0)
			{
				pvz_monobase.print("Not VIP!");
				CrossServerWindowGuessTop windowGuessTop=GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerWindowGuessTop").GetComponent<CrossServerWindowGuessTop>();
				windowGuessTop.transform.localScale = Vector3.one;
				windowGuessTop.InitUI(2);
				// The prompt keeps this window as its father, so its button can close both
				// windows.
				windowGuessTop.SetFatherWindow(this);
			}
			else if(vip_level < 2)
			{
				pvz_monobase.print("Vip level is not enough!");
				
				CrossServerWindowGuessTop windowGuessTop=GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerWindowGuessTop").GetComponent<CrossServerWindowGuessTop>();
				windowGuessTop.InitUI(1);
				windowGuessTop.SetFatherWindow(this);
			}
			else if( GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < cost2)
			{
				GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess11"));
			}
			else
			{
				OnGuessEvent(groupID,userID,3);
			}

			
		}
	}

	void OnGuessEvent(int gid , int new_id ,int type)
	{
		Hashtable hash = new Hashtable();
		hash.Add("gid",gid);
		hash.Add("new_id" , new_id);
		hash.Add("type" , type);

		// Event_NetMessage matches request id 1052 and the description PlayerGuess to decide when
		// to run the success callback.
		RequestFinalData("Guess","PlayerGuess" ,1052 , hash
		                 ,(obj)=>
		                 {
			CrossServerControl crossServerControl = (GameManager.GetInstance ().UIControlManager.GetControl ("CrossServerControl") as CrossServerControl);
			crossServerControl.RequestOpenCrossServer (null);
            lastWindow.HideWindow(true);
            HideWindow(true);
			
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess10"));
		},null);
	}


	void RequestFinalData(string interfaceName , string des , int requestId , Hashtable hash
	                      ,System.Action<object> OnGuessSucessEvent,System.Action<object> OnGuessFailEvent)
	{
		string route = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/"
			+ interfaceName;
		// A null table is replaced so that the cookie can still be added to it.
		if (hash == null)
			hash = new Hashtable ();
		hash.Add ("pvz_ios_cookie", GameManager.GetInstance ().NetWorkManager.PVZ_Cookie);
		// Pending nodes are cleared first, then this node is created with both callbacks attached,
		// and the list is started.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode aNewNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(des , requestId, route, hash);
		aNewNode.onLoadRequestError = OnGuessFailEvent;
		aNewNode.onLoadRequestFinish = OnGuessSucessEvent;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();

	}


	public void ShowRewardDescription()
	{

		RewardDescription.SetActive (true);
	}

	public void HideRewardDescrition()
	{

		RewardDescription.SetActive (false);
	}

	public override void Event_NetMessage(NetRequestNode netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		if (netNode.ID  == 1052 &&  netNode.description == "PlayerGuess") {
			if (GameManager.GetInstance ().NetWorkManager.CheckNetDataException (netNode) == true) {
				if (netNode.onLoadRequestFinish != null) {
					// The callback is invoked with null, so success handlers must not rely on
					// their argument.
					netNode.onLoadRequestFinish.Invoke (null);
				}

			}
		}

	}
}
