/// <summary>
/// Button for one skill book in the skill-learning grid, filled in by SkillContent. A click looks
/// up the warehouse control, which every later step reads. It either learns at once or, when the
/// control's isRemind is set, first asks in an OptionWindow. The book's skill and the selected
/// organism's skills are compared on touch_off. When both have a skill with touch_off 2, the player
/// must forget a skill in ForgetSkillWindow first. A successful removal chains straight into the
/// learn request. A successful learn consumes one book, applies the returned organism data,
/// refreshes the warehouse views and closes the skill-learn window.
/// </summary>
public class SkillLearButton : NGUI_buttonBase 
{


	public UITexture ico;
	public UILabel toolNum;
	public UILabel toolName;
	public MyToolInfo  toolInfo;
	WareHouseWinContol whWinControl = null;
	
	public override void DoClickEvent()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		whWinControl =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		
		base.DoClickEvent();
		
		
		UnityEngine.Debug.LogError("执行 DoClickEvent" );
		
		
		// With reminding off, the click goes straight to the request; otherwise it only runs after
		// OK in the option window.
		if( !whWinControl.isRemind )
		{
			RequestLearnSkill();
		}
		else
		{
			OptionWindow window =  GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
			string desString =   GameManager.GetInstance().LanguageManager.GetLanguageByName("@StrengthFactory19");
			UnityEngine.Texture2D ico =  GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.ToolId);
			window.InitOptionWindow(desString,null,ico,true);
			
			window.OnClickOkEvent = ()=>{
				RequestLearnSkill();
				
			};
			
			window.OnRemindChooseChangeEvent = (bool isRemind)=>{
				
				// The window reports the checkbox state and the control stores its opposite, so a
				// true from the window turns later reminders off.
				whWinControl.isRemind = !isRemind;
				
			};

		}
		
		
		
		

	}

	/// <summary>
	/// Returns true as soon as any skill of org has touch_off equal to 2; a null skill list or no
	/// such skill returns false.
	/// </summary>
	bool OrgHasActive(OrganismsInfo org)
	{
		if( org.GetOrgSkillInfoList() != null)
		{
			System.Collections.Generic.List<SkillInfo> skillInfoList = org.GetOrgSkillInfoList();

			foreach( SkillInfo skillInfo in skillInfoList )
			{
				if( skillInfo.touch_off == 2 )
				{
					return true;
				}
			}
		}

		return false;
	}


	void RequestLearnSkill()
	{

		SkillInfo endSkillInfo = GameManager.GetInstance().OrganismManager.GetSkillInfoByToollottery_name(toolInfo.GetToolInfo().ToolLotteryName);


		OrganismsInfo org = whWinControl.orgtoolButton.chooseOrg;

		bool hasActive = OrgHasActive(org);

		// A forget step is forced only when both sides have a touch_off 2 skill; in every other
		// combination the learn request is sent directly.
		if( hasActive &&  endSkillInfo.touch_off == 2)
		{
			ForgetSkill();

		}
		else{
			NetRequestLearnSkill();
		}
		
		
	}

	/// <summary>
	/// Opens ForgetSkillWindow for the selected organism. After the player picks a skill, the
	/// window hands back a SkillInfo, and removal of that skill's id is requested from the organism
	/// manager. Learning is only requested again inside the removal success callback, so a failed
	/// removal just logs and nothing is learned.
	/// </summary>
	void ForgetSkill()
	{

		OrganismsInfo org = whWinControl.orgtoolButton.chooseOrg;
		ForgetSkillWindow window =  GameManager.GetInstance().NGUIManager.OpenWindow<ForgetSkillWindow>("ForgetSkillWindow");
		window.initWindow(org, ForgetSkillType.Main);
		window.OnClickOkEvent = (object obj) =>{
			
			
			SkillInfo skillEnd = obj as SkillInfo;
			
			GameManager.GetInstance().OrganismManager.RemoveOrgSkill(org.Id,skillEnd.id, (object OnLoadingSuccessEvent)=>{

				OrganismsInfo orgEnd =GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(org.Id);

				// The forgotten id is taken out of the warehouse copy before it becomes the
				// selected organism, so the detail view and the following learn request see the
				// reduced list.
				orgEnd.SkillIdList.Remove(skillEnd.id); 
				

				whWinControl.orgtoolButton.chooseOrg = orgEnd;
				whWinControl.plantDetailWin.RefreshInfo(orgEnd);
				whWinControl.RefreshOrgInfoFromWareHouse();

				NetRequestLearnSkill();


				
			}, (object OnLoadingFailEvent)=>{
				UnityEngine.Debug.LogError("后台通讯失败");
			});

		};
	}

	/// <summary>
	/// Sends the learn request for the selected organism and this book's ToolId. The success result
	/// is cast to ImproveChangeOrganismNetData; its org id locates the warehouse copy. The returned
	/// org data is then applied both to that copy and to the selected-organism reference before the
	/// views refresh.
	/// </summary>
	void NetRequestLearnSkill()
	{
		GameManager.GetInstance().OrganismManager.LearnSkill(whWinControl.orgtoolButton.chooseOrg.Id, toolInfo.ToolId, (object endOrg)=>{
			
			string sigleString  =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@window028");
			PlantInfoChangeWin win=  GameManager.GetInstance().NGUIManager.OpenWindow<PlantInfoChangeWin>("PlantChangeWindow");
			ImproveChangeOrganismNetData endImproveChangeOrganismNetData = endOrg as ImproveChangeOrganismNetData;
			win.initWindowLabel(whWinControl.orgtoolButton.chooseOrg, GetBackOrgType.improveChangeOrganismNetData, endOrg, toolInfo, sigleString);
			
			OrganismsInfo changeOrgEnd = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(endImproveChangeOrganismNetData.org.id);
			//改变属性前，先把道具消耗了
			GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolInfo.ToolId,1);
			
			changeOrgEnd.ChangeOrganismInfo(endImproveChangeOrganismNetData.org);
			whWinControl.orgtoolButton.chooseOrg.ChangeOrganismInfo(endImproveChangeOrganismNetData.org);
			whWinControl.plantDetailWin.RefreshInfo(changeOrgEnd);
			
			whWinControl.RefreshInfoFromWareHouse();
			whWinControl. RefreshOrgContent();
			
			whWinControl.skillLearnWin.HideWindow();
			
		} ,(object learnSkillFail)=>{
			
			UnityEngine.Debug.LogError("后台通讯失败");
		});
	}

	/// <summary>
	/// Both overloads build a string of skill ids, each preceded by three spaces, e.g. ids 5 and 12
	/// give "   5   12"; an empty list gives an empty string.
	/// </summary>
	string GetSkillListString(OrganismsInfo org)
	{
		string orgSkillIdList = string.Empty;
		
		foreach( int skillId in org.SkillIdList )
		{
			orgSkillIdList += "   "+skillId.ToString();
		}

		return orgSkillIdList;
	}

	string GetSkillListString(ChangeOrganismInfo   org)
	{
		string orgSkillIdList = string.Empty;
		
		foreach( int skillId in org.skills)
		{
			orgSkillIdList += "   "+skillId.ToString();
		}
		
		return orgSkillIdList;
	}
	
}
