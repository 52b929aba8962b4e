/*
 * Drives the sign-in network flow for PVZ_signWindowNew. Init registers ReceiveNetMessageHandle
 * with the network manager, CloseWindow removes it, and OpenWindow asks for SignInfo (1046). A
 * SignInfo reply is parsed with LitJson and reported to MainWindowControl. Unless that control's
 * IsFormMainSign is set, the reply then fills the sign window and closes the main window. A
 * successful award reply (1047 or 1048) asks for SignInfo again and hands the button recorded by
 * SetClickButtonObj to the window's MsgSended.
 */
using UnityEngine;
using System.Collections;
using LitJson;
/// <summary>
/// 签到V2 控制器06
/// </summary>
public class SignCtrl : ControlBase
{
	public PVZ_signWindowNew signwin;
	private GameObject buttonname;
	/// <summary>
	/// Returns the runtime type name, which is the same key the sign window passes to GetControl.
	/// </summary>
	public override string GetControlName()
	{
		base.GetControlName();

		return this.GetType().ToString();
	}
	
	protected override void Init()
	{
		base.Init();
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(new netMessageHandle(ReceiveNetMessageHandle));
		
	}
	public override void CloseWindow()
	{
		base.CloseWindow();
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(new netMessageHandle(ReceiveNetMessageHandle));
	}
	public GameObject GetClickButtonObj()
	{
		return buttonname;
	}
	public void SetClickButtonObj(string name)
	{
		// Keeps the first active scene object with this name found by GameObject.Find, or null if
		// there is none.
		buttonname = GameObject.Find(name);
	}
	/// <summary>
	/// 创建玩家签到请求
	/// </summary>
	public void CreatePlayerSignDataRequest()
	{
		// Only creates the SignInfo node; unlike Request, it doesn't add the node to the list or
		// start the list here.
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/sign/SignInfo";
		Hashtable p = new Hashtable();
		p.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		
		GameManager.GetInstance().NetWorkManager.CreateNetNode("SignInfo", 1046, url, p);
	}
	/// <summary>
	/// 发送玩家所有签到
	/// </summary>
	public void SendPlayerAllSignData()
	{
		Request(1046, "SignInfo");
	}
	public void SendGetAward()
	{
		Request(1047, "SignAward");
	}
	public void SendGetLXAward()
	{
		Request(1048, "LXSignAward");


	}
	private void ReceiveNetMessageHandle(NetRequestNode node, net_state state)
	{
		//请求SignInfo
		if (node.ID == 1046 && node.description == "SignInfo")
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
			{
				PVZ_signNewClass Data = JsonMapper.ToObject<PVZ_signNewClass>(node.netNode.text);
				MainWindowControl fatherCtl = GameManager.GetInstance().UIControlManager.GetControl("MainWindowControl") as MainWindowControl;
				// When today is signed and the streak award is claimed, the sign flow is marked
				// done on the main control. Once IsSendSign is true, OnGetSignDateFinish is no
				// longer called.
				if (Data.IsTodaySign == 1 && Data.HasSignAwards == 1)
				{
					fatherCtl.IsSendSign = true;
					//发送事件通知签到结束
					if (fatherCtl.OnSetSignFinish != null)
					{
						fatherCtl.OnSetSignFinish();
					}
					
				}
				if (!fatherCtl.IsSendSign && fatherCtl.OnGetSignDateFinish != null)
				{
					fatherCtl.OnGetSignDateFinish(Data);
				}
				else
				{
					Debug.Log("OnGetSignDateFinish is null ");
				}
				if (fatherCtl.IsFormMainSign)
				{
					return;
				}
				
				// Reuses the window opened by an earlier reply; the award branch below depends on
				// signwin having been set this way.
				if (signwin == null)
				{
					signwin = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_signWindowNew>("PVZ_signWindowNew");
				}
				signwin.InitSignAndLianXuSignAward(Data);
				MainWindowControl mainControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
				mainControl.CloseWindow();
				
			}
		}
		else if ((node.ID == 1047 && node.description == "SignAward") || (node.ID == 1048 && node.description == "LXSignAward"))
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
			{
				// Requests fresh sign data from the server before MsgSended credits the reward
				// locally.
				SendPlayerAllSignData();
				signwin.MsgSended(GetClickButtonObj());
				
			}
		}		
	}
	
	public override void OpenWindow()
	{
		SendPlayerAllSignData();
	}
	
	
	private void Request(int netid, string Interface)
	{
		string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/sign/" + Interface ;
		Hashtable p = new Hashtable();
		p.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(Interface, netid, url, p);
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		// Cleans the node list first, then adds and starts only this node.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
}
