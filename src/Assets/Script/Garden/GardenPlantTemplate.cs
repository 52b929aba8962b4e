/*
 * Shows a plant in a pot with an HP bar, built either from a warehouse id or from garden data.
 * Both InitPlantTemplateInfo overloads lead to InitOrgInfo. InitOrgInfo loads the model under
 * plantContent, sets the bar, picks the pot sprite by grid width and shifts the parent.
 * FreshOrgBlood later animates the bar toward a new ratio.
 */
using UnityEngine;

public class GardenPlantTemplate : MonoBehaviour {
	public UISlider 		blood;
	public UISprite 		FlowerPot;
	public UISprite			Bg;
	
	public GameObject		plantContent;
	
	private float			screenX;
	private float			screenY;
	
	public void InitPlantTemplateInfo(int oid){
		OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(oid);
		// An id missing from the warehouse only logs and builds nothing.
		if(orgInfo != null)
		   InitOrgInfo(orgInfo.Pid,orgInfo.HpMaxValue,orgInfo.HPValue);
		else
		   Debug.LogError("the org " + oid +" is not exist in warehouse....");
	}
	
	public void InitPlantTemplateInfo(GardenOrgInfo orgInfo){
		InitOrgInfo (orgInfo.pid,orgInfo.MaxHpValue,orgInfo.HpValue);
	}
	
	/// <summary>
	///  显示绿底
	/// </summary>
	public void ShowPlantBG(){
		Bg.enabled = true;
	}
	
	/// <summary>
	/// 刷新植物的血量
	/// </summary>
	/// <param name="orgInfo">Org info.</param>
	public void FreshOrgBlood(GardenOrgInfo orgInfo){
		// When max HP is zero the bar snaps to 0 and skips the division.
		if(orgInfo.MaxHpValue == 0)
		{
			blood.sliderValue = 0;
		}
		else
		{
			float  bloodValue = 0;
			if(orgInfo.MaxHpValue == 0){
				bloodValue = 0;
			}
			else
			    bloodValue = (float)(orgInfo.HpValue/orgInfo.MaxHpValue);
	        // Decimal division happens before the float cast; for example 30/120 gives 0.25.
	        // iTween feeds each step to ChangeBlood.
	        iTween.ValueTo(gameObject,iTween.Hash("from",blood.sliderValue,"to",bloodValue,"onupdate","ChangeBlood","speed",0.5f,"easytype",iTween.EaseType.linear));
		}
	}
	
	private void ChangeBlood(float value){
		blood.sliderValue	 = value;
	}
	
	private void InitOrgInfo(int orgPid , decimal maxHpValue, decimal hpValue){
		GameObject orgModel		 		= GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(orgPid,false);
		orgModel.transform.parent			= plantContent.transform;
		orgModel.transform.localScale		=	Vector3.one;
		orgModel.transform.localPosition	=	Vector3.zero;
		
		if(maxHpValue == 0)
		{
			blood.sliderValue = 0;
		}
		else
		    blood.sliderValue = (float)(hpValue / maxHpValue);
		
		// Only widths 1 and 2 set a pot sprite; any other width keeps the current sprite and
		// parent position.
		int orgGrid = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgPid).GridNum;
		if(orgGrid == 1)
		{
			FlowerPot.spriteName			=	"along";
			if(transform.parent != null)
			   transform.parent.localPosition		=	new Vector3(0,transform.parent.localPosition.y,0);
		}
		else if(orgGrid == 2){
			FlowerPot.spriteName			=	"double";
			if(transform.parent != null)
			   transform.parent.localPosition		=	new Vector3(55,transform.parent.localPosition.y,0);
		}
		
		// The green background stays hidden until ShowPlantBG is called.
		Bg.enabled						=	false;
		// Resizes the pot to the native size of the sprite just chosen.
		FlowerPot.MakePixelPerfect();
	}
}
