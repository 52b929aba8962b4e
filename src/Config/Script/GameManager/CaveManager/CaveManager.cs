/*
 * Owns the cave and monster configs, loads them in Initialize and subscribes
 * ReceiveNetMessageHandle to NetWorkManager; Dispose undoes both. Each Send method builds a form
 * table carrying the session cookie, creates a node with its NetType and description, and runs it
 * as the only queued request. ReceiveNetMessageHandle matches replies by that pair, checks for
 * errors and calls the node's onLoadRequestFinish. SendCaveInfo remembers the player id and type
 * so that OpenLastCave and the OpenCave reply can repeat it. CreateMonsterModel instantiates head
 * or full-body prefabs.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class CaveManager:ManagerInterface
	{
	private CaveConfig  caveConfig = null;
	private MonsterConfig monsterConfig = null;
	/// <summary>
	/// Set only from the OpenCave reply; the cave list reply goes to the callback instead.
	/// </summary>
	private CaveInfo caveinfo;
	/// <summary>
	/// Assigned only inside the SendCaveInfo callback, so OpenLastCave needs one completed
	/// SendCaveInfo before it is called.
	/// </summary>
	private CaveCtrl cCtrl;
	/// <summary>
	/// Last requested owner id and type code; both are 0 after ClearCurrentCaveInfo.
	/// </summary>
	public int currentCavePlayerId;
	public int currentCaveLevel;
	public CaveInfo Caveinfo
	{
		get
		{
			return caveinfo;
		}
		
		private set
		{
		}
	}
	public void Initialize()
	{
		if (caveConfig == null)
		{
			caveConfig = new CaveConfig();
		}
		// The load may finish asynchronously, so GetCaveInfoById can return null until the first
		// row is parsed.
		caveConfig.LoadConfig();
		if (monsterConfig == null)
		{
			monsterConfig = new MonsterConfig();
		}
		monsterConfig.LoadConfig();
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);
        
	}
	
	public void Dispose()
	{
		if (caveConfig != null)
				{
					caveConfig.Dispose();
				}
				if (monsterConfig != null)
				{
					monsterConfig.Dispose();
				}
		caveConfig = null;
		monsterConfig = null;
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(ReceiveNetMessageHandle);
	}
	//获取洞口信息
	public CaveBaseInfo GetCaveInfoById(int id)
		{
		
			return caveConfig.GetCaveInfoById(id);
		}
	
	//获取当前物种信息
	public MonsterBaseInfo GetMonsterInfoById(int id)
		{
			
			return monsterConfig.GetMonsterInfoById(id);
		}
	
	//请求send 山洞信息
	public void SendCaveInfo( int id ,
		                     int level ,
		                  Action OnOpenCaveCompleteEvent , 
		                  OnTaskInforparseComplete OnCaveTaskSuceessed)
	{
		// Stored before sending, so the values are kept even if the request fails.
		currentCavePlayerId = id;
		currentCaveLevel = level;
		
		string URL =  GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/cave/index";
		Hashtable table = new Hashtable();
		table.Add("id",id);
		table.Add("type",level);
		
		table.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("index",NetType.First_Page,URL,table);
		// Receives the CaveInfo that ReceiveNetMessageHandle parsed from the reply.
		node.onLoadRequestFinish = delegate(object _obj) {

		    cCtrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
            if (OnCaveTaskSuceessed != null)
            {
                cCtrl.IsOpenCaveWindowFormCaveTask = true;
                Debug.Log("cCtrl.IsOpenCaveWindowFormCaveTask  inTask  " + cCtrl.IsOpenCaveWindowFormCaveTask);
                // A task callback that returns false stops the flow before any window opens.
                bool isContinue = OnCaveTaskSuceessed(_obj);
                if ( isContinue == false)
	            {
                    return;
	            }
            }
			
			cCtrl.OpenWindow();
			// Passes the battle type chosen by the entry button together with the requested type
			// code.
			cCtrl.SetCaveWindowInfo(cCtrl.GetCurrentCaveBattleType(), level, _obj as CaveInfo);

			TitleWindowControl titleCtrl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
			titleCtrl.OpenWindow();

			if (OnOpenCaveCompleteEvent != null)
				OnOpenCaveCompleteEvent();

			// The friend box opens only in friend hunting.
			if (cCtrl.GetCurrentCaveBattleType() == BattleType.Frihunt)
				cCtrl.OpenFriendBoxWindow();
		};
		
		// The same clear, loading-off, add and begin sequence is used by every Send method.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
		
	}

	//清空当前洞口
	public void ClearCurrentCaveInfo()
	{
		currentCavePlayerId = 0;
		currentCaveLevel = 0;
	}

	
	//进入最后一次山洞
	public void OpenLastCave(Action OnOpenCaveCompleteEvent)
	{
		// A friend-hunt cave owned by someone other than the local player marks the battle as quit
		// before the reopen request.
		if (cCtrl.GetCurrentCaveBattleType() == BattleType.Frihunt && GameManager.GetInstance().PlayerManager.playerInfo.player_ID != currentCavePlayerId)
		{
			cCtrl.IsQuitBattle = true;
		}
		
		// An id of 0 or below sends nothing, which is the case after ClearCurrentCaveInfo.
		if (currentCavePlayerId > 0)
			SendCaveInfo(currentCavePlayerId, currentCaveLevel,
			                       OnOpenCaveCompleteEvent, null);
	}	
	
	
	//通知服务器我已经购买了此栅格
	public void SendOpenCaveGird(int id,Action<object> Onsueessed)
	{
		string URL =  GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/cave/OpenCave";
		Hashtable table = new Hashtable();
		table.Add("id",id);
		
		table.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("OpenCave",NetType.OpenCave,URL,table);
		node.onLoadRequestFinish=Onsueessed;
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	
	
	//通知服务器此战斗位置我要开启了
	public void SendOpenBattleGird(Action<object> Onsueessed)
	{
		// Only the cookie is sent; the request carries no grid id.
		string URL =  GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/cave/OpenGrid";
		Hashtable table = new Hashtable();
		
		table.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("OpenGrid",NetType.OpenGrail,URL,table);
		node.onLoadRequestFinish=Onsueessed;
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	//通知服务器通知服务器更新时光沙
	public void SendUseTimesands(int open_id,Action<object> OnUseTimesandssueessed)
	{
		string URL =  GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/cave/UseTimesands";
		Hashtable table = new Hashtable();
		table.Add("open_id",open_id);
		
		table.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("UseTimesands",NetType.UseTimesand,URL,table);
		node.onLoadRequestFinish=OnUseTimesandssueessed;
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}




	//1头像 2游戏 
	public void CreateMonsterModel(int state,int  modelID,GameObject father,Transform caveroot )
		{
		
		string path="";
		switch(state)
		{
		case 1:
			path="PVZ/orgabisms/"+modelID+"/"+modelID+"_head";
			break;
		case 2:
			path="PVZ/orgabisms/"+modelID+"/"+modelID;
			break;
		}
		// A missing prefab returns without creating anything.
		if(Resources.Load(path) == null)
			return ;

		GameObject monster=UnityEngine.Object.Instantiate(Resources.Load(path))as GameObject;
		monster.transform.parent=father.transform;
		// Also moves father itself under caveroot.
		monster.transform.parent.parent=caveroot;

		
		monster.transform.localPosition=new Vector3(1,1,1);
		monster.transform.localScale=new Vector3(-1,1,1);
		
		
		// Prefabs without PVZ_organisms_ctrl are created without the isIco flag.
		PVZ_organisms_ctrl isctrl=monster.GetComponent<PVZ_organisms_ctrl>();
		if(isctrl!=null)
				isctrl.isIco=true;
		
		}





    //收到服务器消息回调
    private void ReceiveNetMessageHandle(NetRequestNode netNode, net_state state)
    {
        #region 
        // Both the NetType and the description must match the pair given to CreateNetNode; a node
        // whose check fails returns without calling its callback.
        if (netNode.ID == NetType.First_Page && netNode.description == "index")
        {
            //网络数据异常
            if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                return;
            }
            //成功获得网络数据
            CaveInfo res = JsonMapper.ToObject<CaveInfo>(netNode.FormatResultText);
            if (netNode.onLoadRequestFinish != null)
                netNode.onLoadRequestFinish(res);
            
        }
        #endregion
        
        #region 新开启一个栅格 2014.7.2
        else if (netNode.ID == NetType.OpenCave && netNode.description == "OpenCave")
        {
 
            //网络数据异常
            if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                return;
            }
            //成功获得网络数据
            CaveInfo   res = JsonMapper.ToObject<CaveInfo>(netNode.FormatResultText);
           
            // The list is re-requested with the stored id and type before the caller's callback
            // runs; that request has no callbacks, and its reply reopens the cave window.
            caveinfo=res;
			
			SendCaveInfo(currentCavePlayerId,currentCaveLevel,null,null);
            if (netNode.onLoadRequestFinish != null)
				netNode.onLoadRequestFinish(res);
            
        }
        #endregion
        
   
       
        #region 通知后台精灵要开始战斗了2014.7.28
        else if (netNode.ID == NetType.OpenGrail && netNode.description == "OpenGrid")
        {
            //网络数据异常
            if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                return;
            }
            
            // OpenGrid and UseTimesands callbacks receive null, because their replies are not
            // parsed.
            if (netNode.onLoadRequestFinish != null)
				netNode.onLoadRequestFinish(null);
            
        }
        #endregion
        
        #region  请求使用时光沙，进入战斗 2014.5.27
        else if (netNode.ID == NetType.UseTimesand && netNode.description == "UseTimesands")
        {
            //网络数据异常
            if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                return;
            }
            
            if (netNode.onLoadRequestFinish != null)
				netNode.onLoadRequestFinish(null);
            
        }
        #endregion
    }
}
