/*
 * Drives the new-player guide by turning UI messages into guide steps. Init registers
 * OnRecieveUIMessageHandle with the window event manager, and Dispose unregisters it; OpenWindow
 * opens NewPlayerGuideWindow, keeps it in newPlaywin and refreshes it. While the player's is_new
 * flag is 1, each incoming message's ExtralMessage is matched to a NewPlayerStep. That payload is
 * a known string or a list of buttons or GameObjects, and the window moves to the matched step
 * before redrawing.
 */
using UnityEngine;
using System.Collections.Generic;
public class NewPlayerControl : ControlBase
{
	public NewPlayerStep newPlayerStep;
	public GuideStep guideStep;
	public bool isOpen;
	/// <summary>
	/// Set by OpenWindow; the message handler calls into it, so guide messages are expected only
	/// after the window has been opened.
	/// </summary>
	public NewPlayerGuideWindow newPlaywin;
	public string PlayerInfoStr;
	public string WareHouseStr;
 
 
	
	public NewPlayerControl(){}
	public override void OpenWindow()
	{
		base.OpenWindow();
		newPlaywin = GameManager.GetInstance().NGUIManager.OpenWindow<NewPlayerGuideWindow>("NewPlayerGuideWindow");
		isOpen = true;
		newPlaywin.Refresh();
	}
	
	/// <summary>
	///    初始化边注册上消息
	/// </summary>
	protected override void Init()
	{
		// The handler is registered here; Dispose builds a delegate on the same method and target,
		// which compares equal, so it detaches this handler.
		base.Init();
		//窗体消息
		GameManager.GetInstance().WindowEventManager.RegisterUIMessage(new UIEventMessageHandle(OnRecieveUIMessageHandle));
	}
	/// <summary>
	/// 获取本类接受的类型的类名
	/// </summary>
	/// <returns></returns>
	public override string GetControlName()
	{
		// Returns the runtime type name, so a subclass reports its own name.
		return this.GetType().ToString();
	}
	
	/// <summary>
	/// Overwrites the shared playerInfo with fixed starter values, including is_new = 1, which is
	/// the value that keeps the guide handler active.
	/// </summary>
	void ChangePlayerInfo()
	{
		PlayerDataClass.PlayerInfo _p = GameManager.GetInstance().PlayerManager.playerInfo;
		_p.level = 1;
		_p.current_exp = 0;
		_p.level_upexp = 4;
		_p.VIP_level = 1;
		_p.VIP_endtime = 0;
		_p.VIP_exp = 14;
		_p.VIP_upexp = 1986;
		_p.gold_count =80000;
		_p.has_dial_act = 1;
		_p.RMB_count =16;
		_p.is_new = 1;
		
		_p.invite_amount = 0;
	}
	
	void OnRecieveUIMessageHandle(NGUIMessage uimessage)
	{
		// Any is_new value other than 1 makes every message a no-op, so the guide stops reacting
		// once the player leaves that state.
		if (GameManager.GetInstance().PlayerManager.playerInfo.is_new != 1)
			return;
		if (uimessage.ExtralMessage != null && uimessage.ExtralMessage is string )
		{
			Debug.LogError("收到了消息：：：：" + uimessage.ExtralMessage.ToString());
		}

		//得到花园界面的按钮
		if (uimessage.ExtralMessage is List<NGUI_buttonBase> && (int)uimessage.windowMessageType == NGUI_windowMessageType.WINDOW_OPEN)
		{
			// A button list sent on window open is taken as the garden buttons, and the guide
			// jumps to GardenWinW1.
			newPlaywin.SetGardenButtons( uimessage.ExtralMessage as List<NGUI_buttonBase>);
			newPlaywin.MoveToStep(NewPlayerStep.GardenWinW1);
			newPlaywin.Refresh();
		}
		
		// These checks are separate ifs, not else-ifs, so each message is tested against every
		// branch; a matching branch sets the step and then calls Refresh to redraw the guide.
		if (uimessage.ExtralMessage == "Garden Click Put Plant"  && uimessage.windowMessageType == message_type.BUTTON_ButtonCLICK)
		{
			newPlaywin.MoveToStep(NewPlayerStep.GardenOpenPot);
			newPlaywin.Refresh();
		}
		
		if (uimessage.ExtralMessage is List<GameObject>  && (int)uimessage.windowMessageType == NGUI_windowMessageType.WINDOW_OPEN)
		{
			
			Debug.LogWarning(uimessage.SourceWindowName + " == typeof(GardenMyPlantsWindow).ToString()");

			List<GameObject> list = uimessage.ExtralMessage as List<GameObject>;

			// A GameObject list sent on window open supplies the plant buttons and moves the guide
			// to GardenWinPot_1.
			newPlaywin.SetGardenOrgButtons(list);
			newPlaywin.MoveToStep(NewPlayerStep.GardenWinPot_1);
			newPlaywin.Refresh();
		}
		
		
		if (uimessage.ExtralMessage == "Garden_PutPlantSucess")
		{
			// MoveNext advances by one enum value, for example from GardenWinPot_1 to
			// GardenWinPot_2.
			newPlaywin.MoveNext();
			newPlaywin.Refresh();
		}
		
		//已经种植完一颗种子
		if (uimessage.ExtralMessage == "Garden choose Plant Exit")
		{
			newPlaywin.MoveToStep(NewPlayerStep.GardenWinWater);
			newPlaywin.Refresh();
		}
		//水浇完毕
		if (uimessage.ExtralMessage == "watering is over")
		{
			newPlaywin.MoveToStep(NewPlayerStep.GardenWinRecycle);
			
			newPlaywin.Refresh();
		}
		
		
		//石头取走完毕
		if (uimessage.ExtralMessage == "recycleOrg is over")
		{
			newPlaywin.MoveToStep(NewPlayerStep.GardenWinExit);
			newPlaywin.Refresh();
		}
		
		
		if (uimessage.ExtralMessage == "GardenWin is Exit")
		{
			newPlaywin.MoveToStep(NewPlayerStep.MainWinClickS);
			
			newPlaywin.Refresh();
		}
		
		//主界面点击对应状态           
		if (uimessage.ExtralMessage is NGUI_buttonBase && uimessage.SourceWindowName == "MainWindow")
		{
			// Only records the main-window button; this branch changes no step and calls no
			// Refresh.
			newPlaywin.SetMainWindowButton(uimessage.ExtralMessage as NGUI_buttonBase);
		}
		
		
		if (uimessage.ExtralMessage == "StrenthWin is open")
		{
			newPlaywin.MoveToStep(NewPlayerStep.StrWinChooseOrg);
			
			newPlaywin.Refresh();
		}
		
		if (uimessage.ExtralMessage == "StrenthWin Choose small cat mashroom")
		{
			newPlaywin.MoveToStep(NewPlayerStep.StrWinOneEvolve);
			
			newPlaywin.Refresh();
		}
		
		if (uimessage.ExtralMessage == "Evolve costMoney sureBtn")
		{
			
			newPlaywin.MoveToStep(NewPlayerStep.StrWinEvolveCostMoney);
			
			newPlaywin.Refresh();
		}
		
		
		if (uimessage.ExtralMessage == "Evolve success")
		{
			
			newPlaywin.MoveToStep(NewPlayerStep.StrWinEvoSureBtn);
			
			newPlaywin.Refresh();
		}
		
		
		if (uimessage.ExtralMessage == "Evolve success sureBtn")
		{
			
			newPlaywin.MoveToStep(NewPlayerStep.StrWinExit);
			
			newPlaywin.Refresh();
		}
		
		
		//进化窗体关闭
		if (uimessage.ExtralMessage == "StrenthWin is close")
		{
			newPlaywin.MoveToStep(NewPlayerStep.MainWinHunting);
			
			newPlaywin.Refresh();
		}
		
		//狩猎对战
		if (uimessage.ExtralMessage == "New Hunting_Choose window is open")
		{
			newPlaywin.MoveToStep(NewPlayerStep.FriendHuntingChoose);
			
			newPlaywin.Refresh();
		}



		
		if (uimessage.ExtralMessage == "New Hunting_Cave window is open")
		{
			newPlaywin.MoveToStep(NewPlayerStep.FriendHunWinClickCave);
			
			newPlaywin.Refresh();
		}


		if (uimessage.ExtralMessage == "New FirstCave is choosed")
		{
			newPlaywin.MoveToStep(NewPlayerStep.ConfigurTeam_1);

			newPlaywin.Refresh();
		}

		if (uimessage.ExtralMessage == "New FirstOrg is choosed")
		{
			// When the guide is at ConfigurTeam_1, the first pick moves it to ConfigurTeam_2 and
			// the second pick moves it to ConfigurTeam_BatterStart.
			newPlaywin.MoveNext();

			newPlaywin.Refresh();
		}


		if (uimessage.ExtralMessage == "New SecondOrg is choosed")
		{
			newPlaywin.MoveNext();

			newPlaywin.Refresh();
		}


		if (uimessage.ExtralMessage == "New War is ing")
		{
			newPlaywin.MoveToStep(NewPlayerStep.BattleFighting);

			newPlaywin.Refresh();
		}
		if (uimessage.ExtralMessage == "fighting is over")
		{
			newPlaywin.MoveToStep(NewPlayerStep.FriendHuntingExit);
			
			newPlaywin.Refresh();
		}
		
		
		
		
		
		
		//新手狩猎对战界面关闭
		if (uimessage.ExtralMessage == "New Friend Hunting is exit")
		{

			// MainWinW6 is the last step this handler sets; SettlementReward is never chosen here.
			newPlaywin.MoveToStep(NewPlayerStep.MainWinW6);
			
			newPlaywin.Refresh();
		}
	}
	
	public override void Dispose()
	{
		base.Dispose();
		GameManager.GetInstance().WindowEventManager.UnRegisterUIMessage(new UIEventMessageHandle(OnRecieveUIMessageHandle));
	}
	
	/// <summary>
	/// Reads the whole text of NewGuideData/&lt;number&gt;.txt, resolved through
	/// ResourceManager.ReturnOS_Path; for example, 3 reads NewGuideData/3.txt.
	/// </summary>
	private string ReadTxt(int filePathName)
	{
		string fileStr = string.Empty;
		string filePath = ResourceManager.ReturnOS_Path("NewGuideData/" + filePathName + ".txt");
		System.IO.StreamReader FileData = new System.IO.StreamReader(filePath);
		fileStr = FileData.ReadToEnd();
		return fileStr;
	}
}
