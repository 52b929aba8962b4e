/*
 * On init, reads how many skill books the warehouse control lists and passes that count to init
 * and updateAllIndex of the SkillContent grid, so every slot index it fills falls within that
 * list.
 */
using UnityEngine;


public class SkillLearPanelWindow : NGUI_windowBase {
	
	
	public SkillContent   contenBase;
	WareHouseWinContol whWinControl;

	
	protected override void init ()
	{
		base.init ();
		
		whWinControl =  GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
		int count             = whWinControl.orgtoolButton.GetskillBooksList().Count;
		

		
		UnityEngine.Debug.LogError("num:::::::"+count);
		
		contenBase.init( count );
		
		contenBase.updateAllIndex( count );
		
		
		
	}


  


	
}
