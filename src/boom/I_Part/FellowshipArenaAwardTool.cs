/*
 * Shows one reward tool with its icon, count and name, and opens a tips window when the tool is
 * held for more than 0.3 seconds. OnPress records when the press started, and Update checks the
 * elapsed time every frame while pressed. showTipes opens the tips only while goodsTips is null.
 * Releasing destroys the object named FellowshipGoodsTips.
 */
using UnityEngine;

//军团界面，勋章兑换里面点击物品出tips需要的脚本
public class FellowshipArenaAwardTool: MonoBehaviour
{
	public UITexture awardIcon;
	public UILabel awardNum;
	public UILabel awardToolName;

	private bool isPressed = false;
	private int toolID;
	private GameObject goodsTips;
	private float pressTime;


	////////////////////////初始化
	public void InitTools(int id ,int num)
	{
		toolID =id;
		Texture2D TimeImg= GameManager.GetInstance().ToolManager.GetIconByToolID(toolID);
		
		awardToolName.text = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolID).ToolName;
		
		if (TimeImg != null) {
			awardIcon.mainTexture=TimeImg;
		}
		if(awardNum != null)
		{
			awardNum.text = num.ToString();
		}
	}
	


	//Pressed
	void OnPress (bool isPress)
	{
		if (isPress) {
			isPressed = true;
			pressTime = Time.time;
		} else {
			isPressed = false;		
			GameObject goodsTips = GameObject.Find ("FellowshipGoodsTips");
			Destroy (goodsTips);
		}
	}

	
	void Update(){

		if(isPressed && Time.time - pressTime > 0.3f)
		{
			showTipes();
		}
	}
	private void showTipes()
	{
		// Update keeps calling this on every frame of the hold, so the goodsTips check is what
		// prevents a second window from opening.
		if(isPressed && goodsTips == null)
		{
			goodsTips = GameManager.GetInstance().NGUIManager.OpenWindow("FellowshipGoodsTips");
			//这里调整FellowshipGoodsTips的位置，想让它显示在左上方。
			GameObject desc_root = GameObject.Find ("desc_root");
			desc_root.transform.localPosition=new Vector3(-100f,65f,0);
			
			goodsTips.transform.parent = this.transform;
			goodsTips.transform.localPosition = Vector3.zero;
			goodsTips.transform.localScale = Vector3.one;
			goodsTips.GetComponent<FirstChargeAwarDescWindow>().initDesc(toolID);
		}
	}
}
