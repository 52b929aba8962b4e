/*
 * Shows an item tooltip while the attached widget is held down. OnPress records when the press
 * started, Update opens the tooltip once the hold passes 0.3 seconds, and release destroys the
 * object found by the name FellowshipGoodsTips. InitData must set toolID first, because showTips
 * passes it to initDesc.
 */
using UnityEngine;

public class FellowshipInviteOtherAward : MonoBehaviour 
{
	private bool isPressed=false;
	private int toolID;
	
	public Transform tipsParent;
	
	private GameObject goodsTips=null;
	private float pressTime;
	public void InitData(int id)
	{
		toolID=id;
	}
	private void OnPress(bool isPress)
	{
		if (isPress)
		{
			isPressed = true;
			pressTime=Time.time;
		}
		else
		{
			isPressed= false;
			GameObject go = GameObject.Find("FellowshipGoodsTips");
			Destroy(go);
		}
	}
	
	//按住超过0.3秒后显示物品提示
	private void Update()
	{
		if(isPressed)
		{
			if((Time.time-pressTime) >0.3f)
			{
				showTips();	
			}
		}
	}
	
	private void showTips()//显示物品描述提示
	{				
		// The goodsTips check stops Update from opening a new tooltip on every frame of the hold.
		if(isPressed && goodsTips == null)
		{	
			goodsTips=GameManager.GetInstance().NGUIManager.OpenWindow ("FellowshipGoodsTips");
			GameObject desc_root  = GameObject.Find("desc_root");
			desc_root.transform.localPosition = new Vector3(300f, 100f, 0f);
			
			
			goodsTips.transform.parent = tipsParent.transform;
			goodsTips.transform.localPosition=Vector3.zero;
			goodsTips.transform.localScale=Vector3.one;
			goodsTips.GetComponent<FirstChargeAwarDescWindow>().initDesc(toolID);	
		}
	}
}
