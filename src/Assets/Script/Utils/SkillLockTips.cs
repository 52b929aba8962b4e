/*
 * Tooltip naming the quality a locked skill slot needs. On begin it moves itself up 120 units when
 * its grandparent is named "thirdfloor" and right 130 units when its parent is named "SillP".
 * InitPanel fills two fixed localized lines and sets the quality label's text and colour.
 */
using UnityEngine;

public class SkillLockTips : NGUI_windowBase 
{
	
	
	public UILabel   qualityLabel;
	public UILabel   label_1;
	public UILabel   label_2;
	
	//初始化窗口
	protected override void begin ()
	{
		base.begin();
		
		if( this.gameObject.transform.parent.parent.name == "thirdfloor" )
		{
			this.gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y+120,this.transform.localPosition.z);
		}
		
        if( this.gameObject.transform.parent.name == "SillP" )
        {
            this.gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x+130,this.transform.localPosition.y,this.transform.localPosition.z);
        }
	}
	
	
	public void InitPanel(string qualityName,UnityEngine.Color textColor )
	{
		label_1.text   = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips004");
		label_2.text   = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips005");
		qualityLabel.text = qualityName;
		qualityLabel.color    = textColor; 
	}
}
