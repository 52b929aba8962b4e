/*
 * Fills one result-screen card for a battle creature. It looks up the stored warehouse copy by id,
 * shows the HP ratio from the post-battle data, the grade plus any gained levels, and the icon,
 * and drives the experience bar through an iTween value tween that calls UpdateExpSlider.
 */
using UnityEngine;

public class BattleOrgButton : NGUI_buttonBase {
	public UITexture OrgIcon  = null;
	public UISlider ExpSlider = null;
	public UISlider HpSlider = null;
	public UILabel Grade = null;
	
	/// <summary>
	/// Inits the battle org button.
	/// </summary>
	/// <param name='changeOrgInfo'>
	/// Org.
	/// </param>
	public void InitBattleOrgButton(ChangeOrganismInfo changeOrgInfo) {
		
		
		OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse( changeOrgInfo.id );
		
		// Experience is shown as progress within the current level's range, parsed from strings as
		// decimals. For example, min 100, max 300 and experience 150 give 50 / 200 = 0.25. A zero
		// or negative range leaves the bar at 0.
		decimal fMaxExp = decimal.Parse(org.MaxExperience) - decimal.Parse(org.MinExperience);
		float expValue = 0; float expValue2 = 0;
		if (fMaxExp > 0) {
			expValue = (float)((decimal.Parse(org.Experience) - decimal.Parse(org.MinExperience)) / fMaxExp);
			expValue2 = (float)((decimal.Parse(org.Experience) - decimal.Parse(org.MinExperience)) / fMaxExp);
		}
		
		decimal mxExp = decimal.Parse(changeOrgInfo.hp_max);
		decimal hpValue = 0;
		if (mxExp > 0) {
			hpValue = decimal.Parse(changeOrgInfo.hp) / mxExp;
		}
		
		// "from" and "to" are the same value, so after the 2 s delay the bar is set to that value
		// and does not move across the 1.5 s.
		iTween.ValueTo(this.gameObject,iTween.Hash("from",expValue,"to",expValue2,"onupdate","UpdateExpSlider","easetype",iTween.EaseType.linear,"time",1.5f,"delay",2f));
		
		HpSlider.sliderValue = (float)hpValue;
		
		Grade.text = "LV." + org.Grade + "";
		
		// Extra levels are appended in yellow NGUI markup. For example, a stored grade of 5 and a
		// new grade of 7 give "LV.5+[ffff00]2[-]".
		if (changeOrgInfo.grade - org.Grade > 0) {
			Grade.text += "+[ffff00]" + (changeOrgInfo.grade - org.Grade) + "[-]";
		}
		
		OrgIcon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(changeOrgInfo.pid) as Texture;
		
	}
	
	private void UpdateExpSlider(float value) {
		
		ExpSlider.sliderValue = value;
		
	}
}
