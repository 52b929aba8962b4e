/*
 * Opens and closes the warehouse panel from which the player picks plants for the garden. Init
 * must run first: it fetches the GardenMyPlantsWindow once and initialises it. Showing refreshes
 * the plants, makes the panels visible and tweens the panel from half size to full size. Hiding
 * sends a minimise message and tweens the panel back to half size, after which the panels go
 * transparent. The open and hide callbacks passed to ShowMyPlantInWareHouse are stored and run
 * when those tweens finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardenWareHouseWindow : NGUI_windowBase 
{
	public Transform closeBtn;
	public GameObject MyPlantInWareHouse;
	private GardenMyPlantsWindow myplantsWin;

    System.Action OnOpenGardenWareHouseWin;
    System.Action OnHideGardenWareHouseWin;

    /// <summary>
    /// Both show and hide set this flag; when the hide tween finishes, the hide callback runs only
    /// if it is true.
    /// </summary>
    bool isNeedShowButtons;

    public void InitGardenWareHouseWindow(GardenWindow gardenWin)
	{
        // Only the first call binds and initialises the plant window; later calls do nothing.
        if (myplantsWin == null)
        {
            myplantsWin = MyPlantInWareHouse.GetComponent<GardenMyPlantsWindow>();
            myplantsWin.InitPlantsWareHouseWindow(gardenWin);
        }
    }

	private void SetMyPlantPanelVisiable(bool isVisable)
	{
		// Alpha is either 0 or 1 and is applied to this window's panel and to the first panel
		// found under the plant window.
		int alpha = 0;
		if (isVisable)
		{
	            alpha=1;
                  }
		
		gameObject.GetComponent<UIPanel>().alpha = alpha;
        MyPlantInWareHouse.GetComponentInChildren<UIPanel>().alpha = alpha;
    }
	

	//容器里有植物了，显示我的仓库的植物，打开弹出窗口并不隐藏花园按钮
	public void ShowMyPlantInWareHouse(bool isNeedShowButtons,System.Action onShowGardenWareHouseWin,System.Action onHideGardenWareHouseWin)
	{
        myplantsWin.UpdatePlantsInWareHouseWindow();
        this.isNeedShowButtons = isNeedShowButtons;
        SetMyPlantPanelVisiable(true);
        // The panel starts at half size, so the open tween grows it from 0.5 to 1.
        MyPlantInWareHouse.transform.localScale = 0.5f * Vector3.one;
        OpenMyOrgInWarehouse(1, isNeedShowButtons, onShowGardenWareHouseWin, onHideGardenWareHouseWin);


        // The window collider is enabled while the panel is open and disabled on hide.
        if (collider != null)
        {
            collider.enabled = true;
        }
        SetWindowCollider();

    }
	
	public void HideMyPlantInWareHouse(bool isNeedShowButtons)
	{
        this.isNeedShowButtons = isNeedShowButtons;
        //隐藏窗口
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        NGUIMessage m = new NGUIMessage();
        m.ExtralMessage="Garden choose Plant Exit";
        m.windowMessageType = message_type.WIN_MinimizeHide;
        GameManager.GetInstance().WindowEventManager.DispatchMessage(m);


        // Shrinks the panel back to half size; OnFinishHideMyOrgContent then makes the panels
        // transparent.
        HideMyOrgInWarehouse(0.5f);

        if(collider!=null)
        {   
            collider.enabled=false;
        }
       
    }

    void OpenMyOrgInWarehouse(float toScale, bool isNeedShowButtons, System.Action onOpenGardenWareHouseWin, System.Action onHideGardenWareHouseWin)
    {
        this.OnOpenGardenWareHouseWin = onOpenGardenWareHouseWin;
        this.OnHideGardenWareHouseWin = onHideGardenWareHouseWin;
        if (this.MyPlantInWareHouse != null)
        {
            // Any running tween on the panel is stopped first, so that only this one drives
            // ScaleUpdate.
            iTween.Stop(this.MyPlantInWareHouse.gameObject);
            iTween.ValueTo(this.MyPlantInWareHouse.gameObject,
                     iTween.Hash("onupdate", "ScaleUpdate",
                                 "onupdatetarget", this.gameObject,
                                 "from", this.MyPlantInWareHouse.transform.localScale.x,
                                 "to", toScale,
                                 "oncomplete", "OnFinishOpenMyOrgContent",
                                 "oncompletetarget", this.gameObject,
                                 "time", 0.2f,
                                 "easytype", iTween.EaseType.easeInBack));
        }
    }

    void HideMyOrgInWarehouse(float toScale)
    {
        if (this.MyPlantInWareHouse != null)
        {
            iTween.Stop(this.MyPlantInWareHouse.gameObject);
            iTween.ValueTo(this.MyPlantInWareHouse.gameObject,
                     iTween.Hash("onupdate", "ScaleUpdate",
                                 "onupdatetarget", this.gameObject,
                                 "from", this.MyPlantInWareHouse.transform.localScale.x,
                                 "to", toScale,
                                 "oncomplete", "OnFinishHideMyOrgContent",
                                 "oncompletetarget", this.gameObject,
                                 "time", 0.2f,
                                 "easytype", iTween.EaseType.easeInBack));
        }
    }


	public override void buttonEventBase (string gameObjName)
	{
        base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "CloseBtn":
				// The close button passes true, so the stored hide callback runs after the panel
				// closes.
				HideMyPlantInWareHouse(true);
				break;
			
		}
		
	}

    void OnFinishOpenMyOrgContent()
    {
        Debug.LogWarning("OnFinishOpenMyOrgContent-----------");
        //新手引导：把仓库中的植物交给引导
        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
        {
            Debug.LogWarning("OnFinishOpenMyOrgContent-----------1111");
            List<GameObject> guideTargets = new List<GameObject>();
            Transform offsetRoot = myplantsWin.myPlant_offset.transform;
            for (int i = 0; i < offsetRoot.childCount; i++)
            {
                guideTargets.Add(offsetRoot.GetChild(i).gameObject);
                Debug.LogWarning("add " + i);
            }
            NGUIMessage message = new NGUIMessage();
            message.SourceWindowName = GetType().ToString();
            message.ExtralMessage = guideTargets;
            message.windowMessageType = message_type.WIN_OPEN;
            Debug.LogWarning("message.windowMessageType::" + message.windowMessageType);
            GameManager.GetInstance().WindowEventManager.DispatchMessage(message);
        }

        if (this.OnOpenGardenWareHouseWin != null)
        {
            this.OnOpenGardenWareHouseWin();
        }
    }

    void OnFinishHideMyOrgContent()
    {
        // The panels go transparent in both branches, but the hide callback runs only when
        // isNeedShowButtons is set.
        if (!isNeedShowButtons)
        {
            this.SetMyPlantPanelVisiable(false);
        }
        else
        {

			this.SetMyPlantPanelVisiable(false);

            if (this.OnHideGardenWareHouseWin != null)
            {
                this.OnHideGardenWareHouseWin();
            }

        }
    }

    void ScaleUpdate(float scale)
    {
        // Receives the tweened value on each update and applies it uniformly on all axes.
        this.MyPlantInWareHouse.transform.localScale = Vector3.one * scale;
    }
}
