/*
 * Tracks the new-player tutorial as one integer step and keeps a single guide window. MoveNextStep
 * moves the step through a fixed order: plain steps count up by one, while listed values jump into
 * the garden, friend and warehouse stages and on to the tutorial end. OpenNewPlayerGuideWindow
 * creates the window once and returns that same window afterwards. HideNewPlayerGuideWindow hides
 * the window, and IsGuide reports whether one is held.
 */
using System;
using UnityEngine;
/// <summary>
/// 新手引导管理
/// </summary>
public class NewPlayerGuideManager : IDisposable, ManagerInterface
{		
	/// <summary>
	/// //选择虫虫界面的NewPlayerGuide ID
	/// </summary>
	public const int ChooseHunt = 200;
    /// <summary>
    /// 空闲的盆栽槽NewPlayerGuide ID
    /// </summary>
    public const int GardenPOT = 100;
	/// <summary>
	/// 加好友界面的NewPlayerGuide ID 1
	/// </summary>
	public const int AddFriendStep1 = 31;
	/// <summary>
	/// 加好友界面的NewPlayerGuide ID 2
	/// </summary>
	public const int AddFriendStep2 = 33;

	/// <summary>
	/// 仓库界面的NewPlayerGuide ID 4
	/// </summary>
	public const int WareHouseGuide = 34;
	/// <summary>
	/// 仓库界面的NewPlayerGuide ID 5
	/// </summary>
	public const int WareHouseGuideStep1 = 40;

	/// <summary>
	/// 新手引导结束的NewPlayerGuide ID,
	/// </summary>
	public const int NewPlayerTutorialEnd = 50;

	////仓库界面的NewPlayerGuide ID 6
	public const int WareHouseGuideStep4 = 43;
	
	
	//新手引導第2步
	public const int GardenPOTStep1 = 1001; 
    //随机种出虫虫后引导入第3步骤介绍放生的意义
    public const int GardenPOTStep2 = 1002;
    //引导入第4步骤介绍肥料的使用
    public const int GardenFERTILIZER = 101;
    //引导入第5步骤
    public const int GardenFERTILIZERStep1 = 1011;
    //引导入第6步骤
    public const int GardenFERTILIZERStep2 = 1012;
    //引导入第7步骤介绍养护液的使用
    public const int GardenRECOVERY = 102;
    /// <summary>
    /// Starts at 0; only MoveNextStep changes it.
    /// </summary>
    private int step = 0;
    /// <summary>
    /// Picks the branch after WareHouseGuide: true goes to WareHouseGuideStep1 and false goes
    /// straight to NewPlayerTutorialEnd.
    /// </summary>
    private bool isUseVip = false;//钻石是否免费:1.是否有免费钻石.2.是否扣除钻石
    private NewPlayerGuideWindow newPlayerGuideWin = null;

    public int STEP
    {
        get { return step; }
    }

    #region ManagerInterface
    public void Initialize()
    {
        // The registered handler has an empty body, so UI messages do not change the guide.
        GameManager.GetInstance().WindowEventManager.RegisterUIMessage(OnRecieveUIMessageHandle);
    }
    #endregion
    public NewPlayerGuideWindow OpenNewPlayerGuideWindow()
    {
        // Returns the cached window, so a second call never opens another one.
        if (newPlayerGuideWin != null)
        {
            return newPlayerGuideWin;
        }
        newPlayerGuideWin = GameManager.GetInstance().NGUIManager.OpenWindow<NewPlayerGuideWindow>("NewPlayerGuideWindow");
      
        return newPlayerGuideWin;
    }
    public void HideNewPlayerGuideWindow(bool isDestory)
    {
        if (newPlayerGuideWin != null)
        {   if (isDestory)
            {
                newPlayerGuideWin.DestroyWhenClose = true;
            }
            // When isDestory is false, the reference is kept after hiding, so IsGuide stays true
            // and the next Open returns this same window.
            newPlayerGuideWin.hideWindow();
        }
       

    }

    public bool IsGuide()
    {
        // True while a window reference is held; this does not depend on step.
        if (newPlayerGuideWin != null)
        {
            return true;
        }
        return false;
    }
    

    //-------------------------------------控制引导-------------------------------




    

    #region OnRecieveUIMessageHandle
    public void OnRecieveUIMessageHandle(NGUIMessage uimessage)
    { 
    }


    #endregion
    /// <summary>
    /// 进入指定STEP,如果没有
    /// </summary>
    public void MoveNextStep()
    {
        // Full order from 0: 200, 1 to 6, 9 to 20, 100, 1001, 1002, 101, 1011, 1012, 102, 21 to
        // 31, 33, 34. Then either 40, 41, 42, 43 and 50, or straight to 50, depending on isUseVip.
        // From 50 onward the step counts up by one.
        int s = STEP;
        switch (STEP)
        {
            case 0:
                s = ChooseHunt;
                break;
            case ChooseHunt:
                s = 1;
                break;
            case 6:
                s = 9;
                break;
            case 20:
                s = GardenPOT;//花园盆栽槽
                break;
            // The literal 31 here has the same value as AddFriendStep1.
            case 31:
                s = AddFriendStep2;
                break;
            case AddFriendStep2:
                s = WareHouseGuide;
                break;
            case WareHouseGuide:
                if (isUseVip)
                    s = WareHouseGuideStep1;
                else
                    s =NewPlayerTutorialEnd ;
                break;
            case WareHouseGuideStep4:
                s = NewPlayerTutorialEnd;
                break;
            ////////////////////////////////
            case GardenPOT:
                s=GardenPOTStep1;
                break;
            case GardenPOTStep1:
                s = GardenPOTStep2;
                break;  
            case GardenPOTStep2:
                s=GardenFERTILIZER;
                break;
            case GardenFERTILIZER:
                s = GardenFERTILIZERStep1;
                break;
            case GardenFERTILIZERStep1:
                s = GardenFERTILIZERStep2;
                break;
            case GardenFERTILIZERStep2:
                s= GardenRECOVERY;
                break;
            case GardenRECOVERY:
                s = 21;
                break;
            // Every unlisted step advances by one, for example 9 to 10; steps 7 and 8 are never
            // reached because 6 jumps to 9.
            default:
                s++;
                break;
        }
        step = s;

    }
   


    #region Dispose
    public void Dispose()
    {         
    }
    #endregion

}
