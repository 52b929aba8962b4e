/*
 * Fills a tip panel with one plant's garden details and pops it in and out beside that plant's
 * cell using scale tweens. Call InitTipsPanel first and ShowTips only if it returns true. isMoving
 * is true while a show or hide tween runs; during that time InitTipsPanel and ShowTips do nothing.
 * When a hide finishes, the panel's alpha is set to 0 and the stored callback runs once.
 */
using UnityEngine;

public class GardenOrgTips : pvz_monobase {
	/// <summary>
	/// 植物名称
	/// </summary>
	public 		UILabel 			OrgName;
	
	/// <summary>
	/// 植物品质
	/// </summary>
	public 		UISprite 			OrgQuality;
	
	/// <summary>
	/// 植物战力
	/// </summary>
	public 		ArtBigNumController OrgFighting;
	
	/// <summary>
	/// 植物魂魄
	/// </summary>
	public 		UILabel  			OrgSoul;
	
	/// <summary>
	/// 植物等级
	/// </summary>
	public 		UILabel 			OrgGrade;
	
	/// <summary>
	/// 植物产豆量
	/// </summary>
	public 		UILabel 			OrgProduct;
	
	/// <summary>
	/// 植物主人
	/// </summary>
	public 		UILabel 			OrgOwner;
	
	/// <summary>
	/// Cleared only by the oncomplete handlers of the show and hide tweens.
	/// </summary>
	private		bool				isMoving;
	private 	System.Action		onHideTipsComplete;
	
	private		GardenWindowControl	gardencCon;
	
	public bool InitTipsPanel(GardenOrgInfo orgInfo ,GardenPositionCell gardenCell){
		gardencCon = GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
		// A false return makes the caller skip ShowTips, so the panel keeps its old content while
		// animating.
		if(isMoving)
		   return false;
		
		if(orgInfo == null ){
			Debug.LogError("该植物的信息为空，请检查");
			return false;
		}
		
		OrganismsBaseInfo 	orgBase	   = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.pid);
		OrgName.text 				   = orgBase.Name;
		// For example, a quality record whose QualityId is 3 gives the sprite "quality_3".
		OrgQuality.spriteName		   = "quality_" + GameManager.GetInstance().OrganismManager.GetOrganismQualityById(orgInfo.quality_id).QualityId;
		// The colour works out to about (198, 255, 13) out of 255.
		OrgFighting.ShowBigNubmer(orgInfo.fighting.ToString(),new Color(198f/255,1,13f/255));
		OrgSoul.text				   = "X  " + orgInfo.soul;
		OrgGrade.text				   = orgInfo.grade.ToString();
		OrgProduct.text				   = orgBase.PhotoSynthesisReward.ToString();
		OrgOwner.text				   = orgInfo.ow_name;
		
		transform.parent				= gardenCell.OrgPosition.parent;
		transform.localScale			=  Vector3.one;
		// In the player's own garden the tip sits 150 to the left of the plant; in a friend's
		// garden it sits 150 to the right.
		if(gardencCon.IsInMyOwnGarden())
		   transform.localPosition		= gardenCell.OrgPosition.localPosition + new Vector3(-150,30,-50);
		else
		   transform.localPosition		= gardenCell.OrgPosition.localPosition + new Vector3(150,30,-50);
		
		return true;
	}

	private void onFinishShowScale(){
		isMoving = false;
	}

	private void onFinishHideScale(){
		isMoving = false;
		GetComponent<UIPanel>().alpha = 0;
		if(onHideTipsComplete != null)
		{
			onHideTipsComplete();
			// Cleared after the call so a later hide without a new callback does not run it again.
			onHideTipsComplete = null;
		}
	}

	public void ShowTips(){
		if(isMoving)
		  return;
		isMoving			 = true;
		GetComponent<UIPanel>().alpha = 1;
		transform.localScale = Vector3.one* 0.3f;
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"oncomplete","onFinishShowScale","easytype",iTween.EaseType.easeOutBack));
	}
	
	public void HideTips(System.Action OnHideTipsComplete){
		// This replaces any callback still waiting from an earlier hide.
		onHideTipsComplete = OnHideTipsComplete;
		isMoving			 = true;
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one * 0.1f,"time",0.3f,"oncomplete","onFinishHideScale","easytype",iTween.EaseType.easeInQuart));
	}
	
}
