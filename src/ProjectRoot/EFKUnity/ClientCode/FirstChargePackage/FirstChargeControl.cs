/*
 * Handles the first-charge package through two server calls: one fetches package info and one
 * claims the award. Each call builds a request node that carries a description and a numeric ID,
 * queues it and starts it. The reply comes back through EventNetMessage, which matches both the
 * description and the ID, then parses the JSON with LitJson, stores the result on this control and
 * passes it to the callback. OpenWindow closes the main window and opens FirstChargeWindow only
 * after the info reply arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class FirstChargeControl : ControlBase {

	public FirstChargeInfo firstChargeInfo;

	public FirstChargeAward firstChargeAward;
	
	public override string GetControlName ()
    {
		return typeof(FirstChargeControl).ToString();
	}
	
	public override void OpenWindow(){
		base.OpenWindow();
		// The window is created only after the info request succeeds, so a failed reply leaves the
		// main window open.
		GetFirstChargeInfo((obj)=>{
			MainWindowControl Main =  GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
			Main.CloseWindow();
			
			FirstChargeWindow firstCharWindow = GameManager.GetInstance().NGUIManager.OpenWindow<FirstChargeWindow>("FirstChargeWindow");
            firstCharWindow.init(obj as FirstChargeInfo);
		});
	}
	//访问首冲礼包的接口
	public void GetFirstChargeInfo(Action<object> onFinishGetFirstChargeData)
	{
		// The request goes to the server path from NetWorkManager, with the session cookie as its
		// only parameter.
		string requestURLString = GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/guide/FirstInfo";
	    Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		// Clears queued nodes so that only this request runs when BeginNetNodeList starts.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		Debug.LogError(requestURLString+"?&test_uid="+GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
		NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("getFirstChargeInfo", 1050, requestURLString, hash);
		// Can be null; the success message refresh in FirstChargeWindow passes null so that only
		// firstChargeInfo is updated.
		netNode.onLoadRequestFinish = onFinishGetFirstChargeData;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	
	public void GetFirstChargeAward(){
		string requestURLString = GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/guide/FirstAward";
	    Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		Debug.LogError(requestURLString+"?&test_uid="+GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
		NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("getFirstChargeAward", 1051, requestURLString, hash);
		// The claim reply always goes to the FirstChargeWindow that is open in the scene, found by
		// object name.
		netNode.onLoadRequestFinish= new Action<object>((obj)=>{
		    FirstChargeWindow firstCharWindow = GameObject.Find("FirstChargeWindow").GetComponent<FirstChargeWindow>();
            firstCharWindow.initChargeAward(obj as FirstChargeAward);
		});
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	
	protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
       base.EventNetMessage(netNode, state);
        // Both the description and the ID must match, so nodes from other controls that pass
        // through here are ignored.
        if (netNode.description == "getFirstChargeInfo" && netNode.ID == 1050)
        {
            // Parsing and the callback happen only when the network data check passes; otherwise
            // nothing is stored.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == true)
            {
                firstChargeInfo = JsonMapper.ToObject<FirstChargeInfo>(netNode.FormatResultText);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(firstChargeInfo);
                }
            }
        }
		else if (netNode.description == "getFirstChargeAward" && netNode.ID == 1051)
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == true)
            {
				firstChargeAward = JsonMapper.ToObject<FirstChargeAward>(netNode.FormatResultText);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(firstChargeAward);
                }
            }
        }
 
    }
}
