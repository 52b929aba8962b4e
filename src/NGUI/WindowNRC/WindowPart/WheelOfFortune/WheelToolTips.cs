/*
 * Shows a tooltip while this button is held down. A press sets `pressed`, and on the next
 * `LateUpdate` a "VIPRewardButtonTips" window is created as a child and set up with `toolid`. Any
 * other press event clears the flag and destroys the object that `GameObject.Find` returns for
 * that name.
 */
using UnityEngine;

public class WheelToolTips : NGUI_buttonBase {
	
	private GameObject openTips;
	public int toolid;
	public bool pressed;
	private bool isShowing;

	public void SetToolButtonId (int tid)
	{
		toolid = tid;
	}
	
	public override void DoClickEvent ()
	{
		base.DoClickEvent ();
		if (isShowing) {
			isShowing = false;
		}
	}
	void OnPress (bool isPressed)
	{
		if (isPressed && !pressed) {
			pressed = true;
		} else {
			pressed = false;
			GameObject go = GameObject.Find ("VIPRewardButtonTips");
			Destroy (go);
		}
	}
	
	void LateUpdate ()
	{
		// The null check keeps one tip per press. Unity reports a destroyed object as null, so a
		// later press can open a new tip.
		if (pressed && openTips == null) {
			OpenRewardButtonTips ();
		}
	}
	private void OpenRewardButtonTips ()
	{
		isShowing = true;
		openTips			 = GameManager.GetInstance().NGUIManager.CreateNGUIWindow ("VIPRewardButtonTips");
		openTips.transform.parent = this.gameObject.transform;
		openTips.transform.localPosition = new Vector3(0, 20, -20);
		openTips.transform.localScale = Vector3.one;
		openTips.GetComponent<VIPRewardButtonTips> ().InitRewardButtonTips (toolid);
		
	}
	private void hideTips ()
	{
		if (openTips != null) {
			Destroy (openTips);
		}

		isShowing = false;
	}

}
