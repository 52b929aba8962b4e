/// <summary>
/// Shows a PlantSkillTips window for one of the selected organism's skills while the button is
/// pressed. The slot is picked from the name of the button's grandparent: FirstSkill through
/// FouthSkill map to skill indexes 0 to 3. The tip is parented to the button's parent. Any press
/// event that does not open a tip calls hideTips, which hides the stored window if one exists.
/// </summary>
public class SkillDevelopButton : pvz_monobase 
{
	
	PlantSkillTips plantSkillTips;
	public OrganismsInfo org;
    void OnPress(bool isDown)
    {
		if( isDown&&plantSkillTips == null  )
		{
			ShowTips();
		}
		else
		{
			hideTips();
		}
    }

    void ShowTips()
    {
		if( org != null )
		{
			// Four independent name checks pick the index; a grandparent name matching none opens
			// no window, and an org skill list shorter than the chosen index cannot be indexed.
			if( this.gameObject.transform.parent.parent.name =="FirstSkill" )
		
	        {  
				plantSkillTips =  GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");
				plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[0]);
				plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
				
	        }
			if( this.gameObject.transform.parent.parent.name =="SecondSkill" )
			{
				plantSkillTips =  GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");
				plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[1]);
				plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
			}
			if( this.gameObject.transform.parent.parent.name =="ThirdSkill" )
			{
				plantSkillTips =  GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");
				plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[2]);
				plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
			}
			if( this.gameObject.transform.parent.parent.name =="FouthSkill" )
			{
				plantSkillTips =  GameManager.GetInstance().NGUIManager.OpenWindow<PlantSkillTips>("PlantSkillTips");
				plantSkillTips.InitPanel(org.GetOrgSkillInfoList()[3]);
				plantSkillTips.gameObject.transform.parent = this.gameObject.transform.parent;
			}
		}
	            
    }

	void hideTips()
	{
		if( plantSkillTips != null )
		{
			plantSkillTips.HideWindow();
		}
	}


}
