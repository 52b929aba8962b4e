/*
 * Shows the player's friend list as a panel that slides in and out from the screen edge, filling a
 * UIGrid with one FriendBoxButton per entry of GameManager's
 * Friendmanager.friendData.friends_info. InitFriendBoxWindow stores a use condition and two
 * callbacks, then builds the first page of 20 buttons. DoUpdate adds one more page each time the
 * vertical scroll bar has stayed near the bottom for over half a second. Each button keeps its
 * list index and FriendInfo and reports clicks through the window's callback; in cave mode it also
 * retracts the panel and shows the friend in titlewin. The moveButton toggles the slide with
 * iTween, and isDoingSpreadAnim blocks further toggles until the tween ends.
 */
using System;
using UnityEngine;

public class FriendBoxButton : NGUI_buttonBase
{
    public UISprite FriendIcon;
    public UILabel FriendName;
    public UILabel FriendLevel;

    public UISprite VipIcon;
    /// <summary>
    /// Original scale of the VIP icon's parent, captured on the first SetVipIcon call so it can be
    /// restored after being zeroed to hide the icon.
    /// </summary>
    private Vector3 vipParentScale;
    private bool vipParentScaleSaved = false;
    
    public UISprite GardenPlantIcon;
    private FriendBoxWindow.FriendBoxWindowUseCondition useCondition;

    private System.Action<FriendBoxButton> OnClickFriendButtonEvent;
    public int FriendIndex;
    public FriendInfo friendInfo;

    /// <summary>
    /// Does nothing beyond the base click when InitButton got no callback. Otherwise, in cave mode
    /// it slides the owning window back in, hides the gold, RMB and exp roots, disables the
    /// OpenVIpGameObj collider and fills titlewin with this friend before the callback runs.
    /// </summary>
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        
        if (OnClickFriendButtonEvent != null)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            FriendBoxWindow windows = this.fatherWindow as FriendBoxWindow;
            if (this.useCondition == FriendBoxWindow.FriendBoxWindowUseCondition.InCave)
            {
                windows.MoveIn();

                windows.titlewin.GoldRoot.SetActive(false);
                windows.titlewin.RMBRoot.SetActive(false);
                windows.titlewin.ExpRoot.SetActive(false);
                windows.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                windows.titlewin.InitFriendBaseInfo(friendInfo);
            }
 
            this.OnClickFriendButtonEvent(this);
        }
    }

    /// <summary>
    /// Can be called again on an existing button, as updateFriendsButton does, to refresh it with
    /// new FriendInfo; every field is overwritten.
    /// </summary>
    public void InitButton(int index, FriendInfo friendInfo, FriendBoxWindow.FriendBoxWindowUseCondition useCondition, System.Action<FriendBoxButton> OnClickFriendButtonEvent)
    {
        this.friendInfo = friendInfo;
        this.OnClickFriendButtonEvent = OnClickFriendButtonEvent;
        this.useCondition = useCondition;
        this.FriendIndex = index;

        FriendIcon.spriteName = friendInfo.head_id.ToString();
        FriendName.text = friendInfo.name;
        FriendLevel.text = "LV." + friendInfo.level;

        // SetVipIcon sets the scale, and the lines below also toggle the parent's active state by
        // expiry alone. So an unexpired VIP with vip_level 0 has an active parent at zero scale
        // and stays invisible.
        SetVipIcon(friendInfo);
        if (friendInfo.VipTimeIsTimeOut() == false)
        {
            this.VipIcon.spriteName = friendInfo.vip_level.ToString();
            this.VipIcon.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            this.VipIcon.transform.parent.gameObject.SetActive(false);
        }
        // The GameObject is renamed to its list index, e.g. "7" for the eighth friend.
        this.name = index.ToString();

        // 花园
        switch (useCondition)
        {
            case FriendBoxWindow.FriendBoxWindowUseCondition.InGarden:
                // The plant icon gets a visible size only when is_use_garden is 1; for any other
                // value its current scale is left unchanged, so a re-initialised button keeps its
                // earlier scale.
                if (friendInfo.is_use_garden == 1)
                {
                    GardenPlantIcon.transform.localScale = new Vector3(27.5f, 26.3f, 1f);
                }
                break;
            case FriendBoxWindow.FriendBoxWindowUseCondition.InCave:
            case FriendBoxWindow.FriendBoxWindowUseCondition.InTerritory:
                if (GardenPlantIcon != null)
                {
                    GardenPlantIcon.transform.localScale = UnityUtilty.GetVector3Zero();
                }
                break;
        }
    }

    /// <summary>
    /// Shows the icon by restoring the saved parent scale and hides it by zeroing that scale; it
    /// shows only for unexpired VIP time with vip_level above 0. Nothing happens when VipIcon is
    /// unassigned.
    /// </summary>
    private void SetVipIcon(FriendInfo friendInfo)
    {
        if (this.VipIcon != null)
        {
            if (!this.vipParentScaleSaved)
            {
                this.vipParentScale = this.VipIcon.transform.parent.localScale;
                this.vipParentScaleSaved = true;
            }
            if (friendInfo.VipTimeIsTimeOut() == false)
            {
                if (friendInfo.vip_level > 0)
                {
                    this.VipIcon.spriteName = friendInfo.vip_level.ToString();
                    this.VipIcon.transform.parent.localScale = this.vipParentScale;
                }
                else
                {
                    this.VipIcon.transform.parent.localScale = UnityUtilty.GetVector3Zero();
                }
            }
            else
            {
                this.VipIcon.transform.parent.localScale = UnityUtilty.GetVector3Zero();
            }
        }
    }
}

public class FriendBoxWindow : NGUI_windowBase
{
    public enum FriendBoxWindowUseCondition
    {
        InCave,
        InGarden,
        InTerritory,
    }

    /// <summary>
    /// 整个好友列表界面的根节点
    /// </summary>
    public Transform rootTrans;
    /// <summary>
    /// 是否已经张开了弹出界面
    /// </summary>
    private bool isSpread = false;
    /// <summary>
    /// 正在播放张开弹出界面的动画
    /// </summary>
    private bool isDoingSpreadAnim = false;

    /// <summary>
    /// 界面窗口
    /// </summary>
    public UIGrid content;

	public int state;


    public UIScrollBar verticalScrollBar;

    /// <summary>
    /// 好友列表的Item
    /// </summary>
    public GameObject FriendItemTemplate;

    /// <summary>
    /// 使用环境，进入花园时为FriendBoxWindowUseCondition.InGarden
    /// </summary>
    private FriendBoxWindow.FriendBoxWindowUseCondition useCondition;

    /// <summary>
    /// Seconds the scroll bar has spent near the bottom; it is reset only when a page is loaded,
    /// not when the bar moves away.
    /// </summary>
    private float refreshTime;

    /// <summary>
    /// 选中好友后显示好友的信息
    /// </summary>
    public TitleWindow titlewin;

    /// <summary>
    /// 当前选择的好友名
    /// </summary>
    public string Currentfriendname;

    /// <summary>
    /// 当前页数
    /// </summary>
    private int pageNow = 1;

    /// <summary>
    /// 每页个数
    /// </summary>
    private int pageNum = 20;

    private System.Action<FriendBoxButton> onClickFriendBoxButton;

    /// <summary>
    /// Invoked on every accepted moveButton press, before the slide starts.
    /// </summary>
    private System.Action onMoveFriendBoxEvent;

    /// <summary>
    /// Stores the use condition and callbacks that CreateFriendBoxButton hands to each button, then
    /// rebuilds the list from page 1.
    /// </summary>
    public void InitFriendBoxWindow(FriendBoxWindow.FriendBoxWindowUseCondition useCondition, System.Action<FriendBoxButton> OnClickFriendBoxButton,System.Action onMoveFriendBox)
    {
        this.useCondition = useCondition;
		this.onClickFriendBoxButton = OnClickFriendBoxButton;
        this.onMoveFriendBoxEvent = onMoveFriendBox;

        this.initFriends();
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "moveButton")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            # region 是否是过渡状态
            // A press during the 0.2 s slide is ignored entirely, including the move callback, so
            // isSpread stays in step with the running tween.
            if (this.isDoingSpreadAnim)
                return;
            # endregion
            # region 设置移动事件
            if (this.onMoveFriendBoxEvent != null)
                this.onMoveFriendBoxEvent.Invoke();
            # endregion
            # region 执行动画
            if (this.isSpread == false)
            {
                this.MoveOut();
            }
            else
            {
                this.MoveIn();
            }
            # endregion
        }
    }


    /// <summary>
    /// 弹出
    /// </summary>
    public void MoveOut()
    {
        // Slides the root to x = -257 over 0.2 s; iTween passes each interpolated value to
        // movePosition and calls OnSpreadComplete at the end.
        this.isSpread = true;
        this.isDoingSpreadAnim = true;
        Vector3 endPosition = new Vector3(-257 , 0, 0);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.rootTrans.transform.localPosition, "to", endPosition, "onupdate", "movePosition", "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "OnSpreadComplete", "time", 0.2f));
    }

    /// <summary>
    /// 收回
    /// </summary>
    public void MoveIn()
    {
        this.isSpread = false;
        this.isDoingSpreadAnim = true;
        
        // Returns the root to (1, 1, 1) from its current position.
        Vector3 endPosition =  Vector3.one;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.rootTrans.transform.localPosition, "to", endPosition, "onupdate", "movePosition", "easetype", iTween.EaseType.easeInBounce, "oncomplete", "OnSpreadComplete", "time", 0.2f));
    }

   

    /// <summary>
    /// Reached by iTween through the "oncomplete" name string, so the method name must match the
    /// one given in MoveOut and MoveIn.
    /// </summary>
    public void OnSpreadComplete()
    {
        this.isDoingSpreadAnim = false;
    }

    /// <summary>
    /// Private, but iTween calls it through the "onupdate" name string; renaming it stops the panel
    /// from moving.
    /// </summary>
    private void movePosition(Vector3 data)
    {
        this.rootTrans.localPosition = data;
    }
    

    /// <summary>
    /// 页面初始化
    /// </summary>
    private void initFriends()
    {
        // Resetting pageNow makes later loading in DoUpdate continue from the second page after a
        // rebuild.
        pageNow = 1;
        foreach (Transform item in content.transform)
        {
            Destroy(item.gameObject);
        }
        //  显示好友页数
        int _num;
        // Creates at most one page: with 45 friends, 20 < 45 gives 20 buttons; with 12 friends, 20
        // > 12 gives 12.
        if(pageNow * pageNum > GameManager.GetInstance().Friendmanager.friendData.friends_info.Count)
        {
            _num = GameManager.GetInstance().Friendmanager.friendData.friends_info.Count;
        }
        else
        {
            _num = pageNow * pageNum;
        }

        for(int i = 0; i < _num; i++)
        {
            this.CreateFriendBoxButton(i);
        }                  
        content.repositionNow = true;
    }

    /// <summary>
    /// friendIndex must be a valid index into friends_info. The copy is parented under the grid at
    /// z = -10 and unit scale; if it lacks a FriendBoxButton it stays blank.
    /// </summary>
    private void CreateFriendBoxButton(int friendIndex)
    {
        GameObject obj = Instantiate(this.FriendItemTemplate) as GameObject;
        obj.gameObject.SetActive(true);
        obj.gameObject.transform.parent = content.transform;
        obj.transform.localPosition = new Vector3(0,0,-10f);
        obj.transform.localScale = new Vector3(1,1,1);

        FriendInfo friendInfo = GameManager.GetInstance().Friendmanager.friendData.friends_info[friendIndex];
        FriendBoxButton button = obj.GetComponent<FriendBoxButton>();
        if (button != null)
        {
            button.InitButton(friendIndex, friendInfo, this.useCondition, this.onClickFriendBoxButton);
        }
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();

        // Loads more only while the bar is within 2% of the bottom and has been there over half a
        // second, so one page is added per wait.
        if (verticalScrollBar != null && verticalScrollBar.scrollValue > 0.98f)
        {
            refreshTime += Time.deltaTime;
            if (refreshTime > 0.5f)
            {
                
               
                // Stops once loaded pages cover the list: with 45 friends pageNow reaches 3 and 60
                // >= 45 ends loading.
                if (pageNow * pageNum >= GameManager.GetInstance().Friendmanager.friendData.friends_info.Count)
                {
                    return;
                }
               
                refreshTime = 0;
                this.getItem();
            }           
        }
    }

    /// <summary>
    /// Appends the page after pageNow: with pageNow 1 it creates indices 20 to 39; with pageNow 2
    /// and 45 friends only 40 to 44. Then pageNow advances.
    /// </summary>
    private void getItem()
    {
        for (int i = 0; i < pageNum; i++)
        {
            if (pageNow * pageNum + i >= GameManager.GetInstance().Friendmanager.friendData.friends_info.Count)
            {
                break;
            }

            this.CreateFriendBoxButton(pageNow * pageNum + i);
        }
        content.GetComponent<UIGrid>().repositionNow = true;
        pageNow++;
    }


    /// <summary>
    /// Re-initialises in place the button whose friendInfo.id matches info.id, keeping its index
    /// and re-linking it to this window; a null info or an id not in the grid changes nothing.
    /// </summary>
    public void updateFriendsButton(FriendInfo info)
    {
        if (info != null)
        {
            foreach (Transform item in content.transform)
            {
                FriendBoxButton butt = item.GetComponent<FriendBoxButton>();
                if (butt.friendInfo.id == info.id)
                {
                    butt.setFatherWindow(this);
                    butt.InitButton(butt.FriendIndex, info, this.useCondition, this.onClickFriendBoxButton); 
                    break;
                }
            }
        }
    }
}
