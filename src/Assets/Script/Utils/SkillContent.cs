/// <summary>
/// Fills one button slot of a paged grid with a skill book taken from the warehouse control's
/// skill-book list. The slot is the child at buttonIndex under page, and its SkillLearButton
/// widgets are hidden first. When index is inside the list, the slot gets the book, its name, its
/// warehouse amount and its icon. An index past the end only logs an error and leaves the slot
/// blank.
/// </summary>
public class SkillContent : NGUI_contentBase1
{

  
	public override void CreateButton( int index ,UnityEngine.GameObject page, int buttonIndex )
	{
		WareHouseWinContol  ctrol =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		System.Collections.Generic.List<MyToolInfo> myToolInfoList =   ctrol.orgtoolButton.GetskillBooksList();

		UnityEngine.GameObject ToolButton = page.transform.GetChild(buttonIndex).gameObject;


		// All three widgets start at alpha 0, so a slot with no matching book stays invisible.
		SkillLearButton toolDetail = ToolButton.GetComponent<SkillLearButton>();
		toolDetail.toolName.alpha = 0f;
		toolDetail.toolNum.alpha=0f;
		toolDetail.ico.alpha=0f;
		
		if( index < myToolInfoList.Count )
		{
			toolDetail.setFatherWindow(fatherWindow );
			toolDetail.toolInfo = myToolInfoList[index];
			toolDetail.toolName.alpha = 1f;
			toolDetail.toolName.text = toolDetail.toolInfo.GetToolInfo().ToolName;
			toolDetail.toolName.transform.localScale = new UnityEngine.Vector3(15,15,1);
			toolDetail.toolNum.alpha=1f;
			toolDetail.toolNum.text = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolDetail.toolInfo.ToolId).ToolAmount.ToString();
			toolDetail.ico.alpha=1f;
			toolDetail.ico.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolDetail.toolInfo.ToolId);

						
			
		}
		else if( index >= myToolInfoList.Count )
		{
			UnityEngine.Debug.LogError("index   out  rang");
		}
		
	}
	
	
}
