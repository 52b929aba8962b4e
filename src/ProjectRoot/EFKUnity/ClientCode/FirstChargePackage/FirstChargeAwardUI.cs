/*
 * Shows one first-charge reward item's icon and count. While it is held, one description popup
 * opens under awardDescParent.
 */
using UnityEngine;

public class FirstChargeAwardUI : NGUI_buttonBase {

	public UITexture PlantIcon;

	public UILabel plantNum;
	
	private int awardID;

	public GameObject awardDescParent;

	private bool pressed = false;

	private GameObject awardDesc;
	
	public OrganismsBaseInfo orgInfo;
	
	public ToolInfo toolInfo;
	
	private void addSoundForBtn()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
	}
	
	private void OnPress(bool isPressed){
		// A press while already pressed goes to the else branch and closes the popup.
		if(isPressed && pressed == false){
			
			addSoundForBtn();
			pressed = true;
		}else{
			pressed = false;
			GameObject gameObject = GameObject.Find("FirstChargeRewardDescription");
			Destroy(gameObject);
		}
	}
	
	void LateUpdate(){
		// awardDesc guards against opening a second popup. After a release destroys it, Unity
		// compares it equal to null, so a new press opens it again.
		if( pressed && awardDesc == null){
			awardDesc = GameManager.GetInstance().NGUIManager.OpenWindow("FirstChargeRewardDescription");
			awardDesc.transform.parent = awardDescParent.transform;
			
			GameObject descRoot = GameObject.Find("desc_root");
			// "desc_root" is placed at a fixed local offset of (-110, 40, 0) before the popup is
			// centred under its parent.
			descRoot.transform.localPosition = new Vector3(-110 , 40 , 0); 
			awardDesc.transform.localPosition= Vector3.zero;
			awardDesc.transform.localScale = Vector3.one;
			awardDesc.GetComponent<FirstChargeAwarDescWindow>().initDesc(awardID);
		}
	}
	
	public void initPlantUI(FirstChargeAwardInfo item)
	{
		awardID = item.id;
		toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(item.id);
		initTool(item);
	}
	
	//初始化道具
	private void initTool(FirstChargeAwardInfo item)
	{
		Texture2D texture = GameManager.GetInstance().ToolManager.GetIconByToolID(item.id);
		PlantIcon.mainTexture = texture;
		
		plantNum.text = item.num.ToString();
	}
}
