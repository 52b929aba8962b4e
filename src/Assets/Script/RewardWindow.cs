/*
 * Shows rewards: tools and organisms are merged into one list, which RewardContent reads by index
 * to fill the paged slots. InitRewadWindow must fill the list before Start, which plays the reward
 * sound and sizes the content to the list. begin links the content to this window and hides the
 * slots, and for new players it also hides the share button. Callers can hook the end of the
 * opening animation, the OK click and the window's disable through three Action fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardWindow : NGUI_windowBase
{

    /// <summary>  用于专门放置框来放置道具图片 
    /// 
    /// </summary>
    public NGUI_contentBase1 contentBase;


    /// <summary>
    /// Tools come first and organisms after them, so the index values in RewardContent follow that
    /// order.
    /// </summary>
    private List<object> awardList;

    /// <summary>
    /// 分享按钮。
    /// </summary>
    public UIButton ShareButton;
    /// <summary>
    /// 确定按钮。
    /// </summary>
    public UIButton OkButton;
    /// <summary>
    /// 点击确定之后的事件。
    /// </summary>
    public System.Action OnClickOkEvent;

    /// <summary>
    /// 窗口关闭之后时间。
    /// </summary>
    public System.Action OnWindowCloseEvent;

    /// <summary>
    /// 奖励窗口开始动画完成之后回调。
    /// </summary>
    public System.Action OnRewardWindowOpenFinish = null;



    /// <summary>
    /// 显示分享按钮.
    /// </summary>
    /// <param name="isVisible"></param>
    private void ShowShareButton(bool isVisible)//有参数，屏蔽分享功能
    {
        // Ignores isVisible: when both buttons exist, OK is centred at x 0 and Share is collapsed
        // through its scale, so only OK remains.
        if (OkButton != null && ShareButton != null)
        {


            OkButton.transform.localPosition = new Vector3(0, OkButton.transform.localPosition.y, OkButton.transform.localPosition.z);
            ShareButton.transform.localScale = UnityUtilty.GetVector3Zero();
        }
     
   
    }



  
    /// <summary>
    /// 奖励窗口开启后动画完成
    /// </summary>
    public override  void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();
        if (OnRewardWindowOpenFinish != null)
        {
            OnRewardWindowOpenFinish();
        }
    }



    //外部接口。
    public List<object> RewardList
    {
        get { return awardList; }
    }

    #region 初始化奖励窗口
    /// <summary>
    /// 初始化奖励窗口。
    /// </summary>
    /// <param name="awardToolsList"></param>
    /// <param name="awardOrgsList"></param>
    public void InitRewadWindow(List<RewardToolInfo> awardToolsList, List<RewardOrginfo> awardOrgsList, bool isHideShareButton)
    {
        // A new list is made on each call, so calling again replaces the rewards instead of adding
        // to them.
        awardList = new List<object>() ;//重新初始化数组。

        
        if (awardToolsList != null)
        {
            
            foreach (object obj in awardToolsList)
            {//遍历
                awardList.Add(obj);
            }
        }
        if (awardOrgsList != null)
        {
            foreach (object obj in awardOrgsList)
            {//遍历
                awardList.Add(obj);
            }
        }
    }
    /// <summary>
    /// 开始方法。
    /// </summary>
    protected override void begin()
    {
        base.begin();
        // Set before the content is drawn, because RewardContent reads RewardList through
        // fatherWindow.
        contentBase.fatherWindow = this;
        //开始的时候设置不可见。
        contentBase.hideAllButton();

        // A player with is_new equal to 1 does not get the share button.
        if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)//当然游戏者是新手。
        {
            ShowShareButton(false);
        }
    }
    #endregion

    #region 响应按钮事件
    /// <summary>
    /// 1 plays the normal click sound, 2 plays the low click sound, and any other value plays
    /// nothing.
    /// </summary>
    private void addSoundForBtn(int state)
    {
        if (state == 1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
        }
        else if (state == 2)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
        }
    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        if (button == ShareButton.gameObject)
        {
            addSoundForBtn(1);
        }
        else if (button == OkButton.gameObject)
        {
            addSoundForBtn(1);
            // The OK callback runs before the window hides, so it still sees the window open.
            if (OnClickOkEvent != null)
            {
                OnClickOkEvent();
            }
            this.HideWindow(true);
        }
    }

    protected override void Start()
    {
        
        base.Start();
        GameManager.GetInstance().AudioManager.AddSound("levelup");//奖励音乐
        // With no rewards, the slots stay hidden as begin left them.
        if (awardList == null || awardList.Count <= 0) { 
        
            return;
        }

        //设置为可见。
        contentBase.showAllButton();
        // Sizes the content for the count, then refreshes every slot so that CreateButton runs for
        // each index.
        contentBase.init(awardList.Count);
        contentBase.updateAllIndex(awardList.Count);

        
    }
    #endregion

    /// <summary>
    /// 窗口关闭。
    /// </summary>
    public override void DoDisable()
    {
        base.DoDisable();
        if (OnWindowCloseEvent != null)
        {
            // Fires on every disable, however the window is closed.
            OnWindowCloseEvent();
        }
    }

    /// <summary>
    /// 重写对比函数。
    /// </summary>
    /// <param name="info_Old"></param>
    /// <returns></returns>
    public List<RewardToolInfo> Contrast_toolInfo(List<RewardToolInfo> info_Old)
    {
        
        // Merges duplicate tool IDs. Each distinct ID appears once, in the order first seen, and
        // each further match raises its stored amount by one through PVZ_XML_manager.GetValue.
        // Input amounts are ignored. For IDs 5, 5, 8, the result holds 5 and then 8, with 8 at
        // amount 1. Null input returns null, and an empty list returns an empty list.
        List<RewardToolInfo> info = new List<RewardToolInfo>();//初始化数组
       
        if (info_Old == null)
        {
            return null;
        }
        else
        {

            //遍历，不重复就添加到新的list2里面。
          foreach (RewardToolInfo info_toolOld in info_Old)
            {//第一个info_toolOld 遍历第一个数组 找到相同就累加 没找到就添加到info中

              // A fresh entry is built on every pass but is added only when its ID is new.
              RewardToolInfo info_res= new RewardToolInfo();
              if (info != null)
                {
        
                 int flag = 0;
                 for (int i = 0; i < info.Count; i++)
                 {//info是rlist2;

                    
               if (info[i].id == info_toolOld.id)
               { 
                   flag = 1; info[i].amount = PVZ_XML_manager.GetValue(info[i].amount.ToString()) + 1; break;
               }
                 }
                 if (flag != 1)
                 {
          
                     info_res.id = info_toolOld.id;
                     info_res.amount =1;
                     info.Add(info_res);
                  }
                    }
                else
                {
                    info_res.id = info_toolOld.id;
                    info_res.amount =1;
                    info.Add(info_res);

              }
            }
        }
        return info;
    }
}
