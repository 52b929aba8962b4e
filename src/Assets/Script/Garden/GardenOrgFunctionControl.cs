/*
 * Pops up a water/recall button pair over a garden cell and shrinks it away again, using iTween
 * scale animations. InitGardenOrgFunctionButtons places and grows the panel, BindFunction wires
 * the clicks to the cell and window, and changScaleFinish makes clicks do nothing until the
 * current scale tween has finished.
 */
using UnityEngine;

public class GardenOrgFunctionControl : pvz_monobase {
	/// <summary>
	/// 浇水按钮
	/// </summary>
	public UIButton         WaterButton;

	/// <summary>
	/// 收回植物按钮
	/// </summary>
	public UIButton         CallbackButton;

	/// <summary>
	/// Set false when a scale tween starts and true in its oncomplete handler; the click handlers
	/// check it.
	/// </summary>
	private bool			changScaleFinish;
	
	public void InitGardenOrgFunctionButtons(GardenPositionCell gardenCell){
		// The recall button appears only when the cell reports a positive org id to recall.
		if(gardenCell.GetCanCallBackOrgId() > 0)
		   CallbackButton.gameObject.SetActive(true);
		else
		   CallbackButton.gameObject.SetActive(false);
		
		transform.parent	   = gardenCell.OrgPosition.parent;
		transform.localScale   =	Vector3.one * 0.1f;
		// Offset 30 up and 50 toward the camera from the plant, in the plant's parent space.
		transform.localPosition = gardenCell.OrgPosition.localPosition + new Vector3(0,30,-50);
		
		changScaleFinish = false;
		// iTween calls ChangeScaleFinish by name when the grow from 0.1 to 0.8 ends.
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one * 0.8f,"time",0.5f,"oncomplete","ChangeScaleFinish","easytype",iTween.EaseType.easeOutBack));
	}

	public void HideFunctionButtons(GameObject go,System.Action onHideComplete){
		// A click on either of the panel's own buttons does not hide the panel.
		if(go != WaterButton.gameObject && go != CallbackButton.gameObject ){
			changScaleFinish = false;
			iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one * 0.1f,"time",0.5f,"oncomplete","SmallScaleFinish","easytype",iTween.EaseType.easeInQuart));
			// The callback runs at once, before the 0.5 s shrink has finished.
			if(onHideComplete != null)
				onHideComplete();
		}
	}

	private void SmallScaleFinish(){
		changScaleFinish = true;
		gameObject.SetActive(false);
	}

	private void ChangeScaleFinish(){
		changScaleFinish = true;
	}
	
	/// <summary>
	/// 绑定浇水、收回植物事件
	/// </summary>
	public void BindFunction(GardenPositionCell gardenCell,GardenWindow gardenWin){
		
		// Assigning with = replaces any handler from an earlier cell, so handlers do not pile up.
		UIEventListener.Get (WaterButton.gameObject).onClick = delegate(GameObject obj) {
			if(this.changScaleFinish)
			{
			    gardenWin.WaterOneOrg(gardenCell.GetCanWaterOrg());
				gardenCell.HideGardenOrgFunctionButtons(null);
			}
		};

		UIEventListener.Get (CallbackButton.gameObject).onClick = delegate(GameObject obj) {
			if(this.changScaleFinish){
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
			    gardenWin.CallBackMyOrg(gardenCell.GetCanCallBackOrgId());
				gardenCell.HideGardenOrgFunctionButtons(null);
			}
		};
		
	}
	

}
