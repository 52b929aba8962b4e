/*
 * Shows one reward item's icon and count. Holding the item longer than 0.3 s opens a description
 * tip parented to it. Dragging or releasing destroys the tip.
 */
using UnityEngine;

public class FellowshipoExAwardInfo : MonoBehaviour {
	
	private int toolID;
	
    public UILabel AwardNum;
	
    public UITexture AwardIcon;
	
	private bool isPressed = false;
	
	private FirstChargeAwarDescWindow tips;
	
	private float pressTime;
	
	private bool isDrag = false;
	
	public void InitAwardInfo(int id ,int num) 
	{
		toolID = id;
		Texture2D tex_temp = GameManager.GetInstance().ToolManager.GetIconByToolID(toolID);
		if(tex_temp != null){
			AwardIcon.mainTexture = tex_temp;
		}
		
		if(AwardNum != null){
			AwardNum.text = num.ToString();
		}
	}
	
	private void OnDrag(Vector2 detal){
		// True for any move whose x is smaller than |y|; for example, (-5, 1) counts as a drag,
		// which stops the tip from opening.
		if(detal.x < Mathf.Abs(detal.y)){
			isDrag = true;
			GameObject destory = GameObject.Find("FellowshipGoodsTips");
			Object.Destroy(destory);
		}
	}
	
	private void OnPress(bool isPress){
		if(isPress){
			isPressed = true;
			pressTime = Time.time;
		}else{
			isPressed = false;
			isDrag = false;
			GameObject destory = GameObject.Find("FellowshipGoodsTips");
			Object.Destroy(destory);
		}
	}
	
	void Update(){
		// Runs every frame while the item is held; the null check in showTipes keeps it to one
		// tip. A destroyed tip compares equal to null, so the next hold opens a new one.
		if(isPressed && Time.time - pressTime > 0.3f && !isDrag){
			showTipes();
		}
	}
	
	private void showTipes(){
		if(tips == null){
			tips = GameManager.GetInstance().NGUIManager.OpenWindow<FirstChargeAwarDescWindow>("FellowshipGoodsTips");
			tips.transform.parent = transform;
			tips.transform.localPosition = Vector3.zero;
			tips.transform.localScale = Vector3.one;
			tips.initDesc(toolID);
		}
	}
	
}
