/*
 * Shows a reward tool's icon and count, and opens a tips window after a hold of more than 0.3
 * seconds unless the touch has turned into a drag. OnDrag and the release in OnPress both destroy
 * the tips object found by name. Release also resets the drag flag and the press time.
 */
using UnityEngine;

//军团界面，奖励里面点击物品出tips需要的脚本
public class FellowshipAwardGoods: MonoBehaviour
{
	public UITexture icon;
	public UILabel Num;
	
	private bool isPressed = false;
	private int toolID;
	private float pressTime;
	private bool isDrag=false;
	
	private FirstChargeAwarDescWindow tips;
	
	public void InitUI(int id , int num)
	{
		toolID =id;
		Texture2D TimeImg= GameManager.GetInstance().ToolManager.GetIconByToolID(toolID);
		if (TimeImg != null) {
			icon.mainTexture=TimeImg;
		}
		if(Num != null)
		{
			Num.text = num.ToString();
		}
	}    
	
	private void OnDrag(Vector2 detal)
	{
		// A move counts as a drag when the horizontal delta is smaller than the vertical size; for
		// example, (0, 5) is a drag.
		if(detal.x<Mathf.Abs(detal.y))
		{
			isDrag = true;
			GameObject goodsTips = GameObject.Find("FellowshipGoodsTips");
			Destroy(goodsTips);
		}
	}
	
	void OnPress (bool isPress)
	{
		
		if (isPress) {
			isPressed = true;
			pressTime = Time.time;
		} else {
			isPressed = false;
			isDrag=false;		
			GameObject goodsTips = GameObject.Find("FellowshipGoodsTips");
			Destroy(goodsTips);
			
			pressTime = 0;
		}
	}
	
	
	void Update()
	{
		
		if(isPressed && Time.time - pressTime > 0.3f&& !isDrag)
		{
			showTipes(toolID);
		}
	}
	
	public void showTipes(int toolID)
	{
		// The tips field stops Update from opening another window on every frame of the hold.
		if(tips == null)
		{
			tips = GameManager.GetInstance().NGUIManager.OpenWindow<FirstChargeAwarDescWindow>("FellowshipGoodsTips");
			
			tips.transform.parent = this.transform;
			tips.transform.localPosition = Vector3.zero;
			tips.transform.localScale = Vector3.one;
			tips.initDesc(toolID);
		}
	}
}
