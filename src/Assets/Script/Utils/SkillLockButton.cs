/// <summary>
/// While pressed, shows a SkillLockTips window for a locked skill slot, then hides it on any other
/// press event. The slot is recognised by the button's parent name (firstSkill to fouthSkill) or
/// its grandparent name (FirstSkill to FouthSkill). Each slot passes its own quality colour and
/// localized quality name to the tip, and the tip is parented under the button's parent. hideTips
/// only acts when a window has been stored.
/// </summary>
public class SkillLockButton : pvz_monobase 
{
	
	SkillLockTips skillLockTips;
	
    void OnPress(bool isDown)
    {
		
		if( isDown&&skillLockTips == null  )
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
		
		//解锁第0技能
		if( this.gameObject.transform.parent.name == "firstSkill" || this.gameObject.transform.parent.parent.name =="FirstSkill" )
		{  
			
			
			skillLockTips =  GameManager.GetInstance().NGUIManager.OpenWindow<SkillLockTips>("SkillLockTips");
			// Slots 0 to 3 use quality ids 1, 3, 5 and 7 with keys @IOS004, @IOS006, @IOS008 and
			// @IOS010. The four checks are separate ifs, so a hierarchy matching two of them opens
			// two windows and the field keeps the last.
			UnityEngine.Color  endColor =  GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(1);
	        string endQulityName     =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS004");
			skillLockTips.InitPanel(endQulityName, endColor);
			// Reparenting puts the tip into the slot's hierarchy, whose parent and grandparent
			// names SkillLockTips.begin checks to shift its position.
			skillLockTips.gameObject.transform.parent = this.gameObject.transform.parent;
		}
		//解锁第1技能
		if( this.gameObject.transform.parent.name == "secondSkill" ||this.gameObject.transform.parent.parent.name =="SecondSkill"   )
		{
			skillLockTips =  GameManager.GetInstance().NGUIManager.OpenWindow<SkillLockTips>("SkillLockTips");
			UnityEngine.Color  endColor =  GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(3);
			string endQulityName     =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS006");
			skillLockTips.InitPanel(endQulityName, endColor);
			skillLockTips.gameObject.transform.parent = this.gameObject.transform.parent;
		}
		//解锁第2技能
		if( this.gameObject.transform.parent.name == "thirdSkill"||this.gameObject.transform.parent.parent.name =="ThirdSkill" )
		{
			skillLockTips =  GameManager.GetInstance().NGUIManager.OpenWindow<SkillLockTips>("SkillLockTips");

			UnityEngine.Color  endColor =  GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(5);
			string endQulityName     =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS008");
			skillLockTips.InitPanel(endQulityName, endColor);
			skillLockTips.gameObject.transform.parent = this.gameObject.transform.parent;
		}
		//解锁第3技能
		if( this.gameObject.transform.parent.name == "fouthSkill" ||this.gameObject.transform.parent.parent.name =="FouthSkill" )
		{
			skillLockTips =  GameManager.GetInstance().NGUIManager.OpenWindow<SkillLockTips>("SkillLockTips");

			UnityEngine.Color  endColor =  GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(7);
			string endQulityName     =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS010");
			skillLockTips.InitPanel(endQulityName, endColor);
			skillLockTips.gameObject.transform.parent = this.gameObject.transform.parent;
		}
		
		
    }
	
	void hideTips()
	{
		if( skillLockTips != null )
		{
			skillLockTips.HideWindow();
		}
	}
	
	
}
