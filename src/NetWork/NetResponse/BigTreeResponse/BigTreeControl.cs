using System;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 世界树(大神树)逻辑控制类: 请求神树高度,打开神树窗口,使用圣水和通灵火让神树长高
/// </summary>
public class BigTreeControl : ControlBase
{
    private BigTreeWindow bigTreeWindow;

    public override string GetControlName()
    {
        return typeof(BigTreeControl).ToString();
    }

    /// <summary>
    /// 取得神树信息后关闭主界面,打开神树窗口和标题栏
    /// </summary>
    public override void OpenWindow()
    {
        base.OpenWindow();
        RequestTreeInfo((obj) =>
        {
            BigTreeInfo treeInfo = obj as BigTreeInfo;
            MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            mainWinControl.CloseWindow();

            bigTreeWindow = GameManager.GetInstance().NGUIManager.OpenWindow<BigTreeWindow>("BigTreeWindow");
            if (bigTreeWindow != null)
            {
                bigTreeWindow.Init(this, treeInfo.height, treeInfo.hasAdd == 1);
            }
            TitleWindowControl titleWinControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
            titleWinControl.OpenWindow();
        });
    }

    /// <summary>
    /// 请求神树信息
    /// </summary>
    private void RequestTreeInfo(Action<object> onGetTreeInfo)
    {
        RequestInfo("TreeInfo", "BigTree_GetTreeInfo", 1064, onGetTreeInfo);
    }

    /// <summary>
    /// 请求神树长高,成功后回调神树的新高度
    /// </summary>
    public void RequestAddHeight(Action<object> onAddHeight)
    {
        RequestInfo("AddHeight", "BigTree_AddHeight", 1065, onAddHeight);
    }

    /// <summary>
    /// 关闭标题栏
    /// </summary>
    public void HidePlayerTitleWindow()
    {
        TitleWindowControl titleWinControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
        titleWinControl.CloseWindow();
    }

    /// <summary>
    /// 打开主界面
    /// </summary>
    public void OpenMainWindow()
    {
        MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWinControl.OpenWindow();
    }

    private void RequestInfo(string requestApi, string nodeDescribe, int nodeId, Action<object> onRequestScuess)
    {
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/tree/" + requestApi;
        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(this, nodeDescribe, nodeId, url, hash);
        node.onLoadRequestFinish = onRequestScuess;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
        if (netNode.ID == 1064 && netNode.description == "BigTree_GetTreeInfo")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                BigTreeInfo treeInfo = JsonMapper.ToObject<BigTreeInfo>(netNode.FormatResultText);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(treeInfo);
                }
            }
        }
        else if (netNode.ID == 1065 && netNode.description == "BigTree_AddHeight")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                BigTreeInfo treeInfo = JsonMapper.ToObject<BigTreeInfo>(netNode.FormatResultText);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(treeInfo.height);
                }
            }
        }
    }
}

/// <summary>
/// 神树信息
/// </summary>
public class BigTreeInfo : NetExcepitonData
{
    /// <summary>
    /// 神树高度
    /// </summary>
    public int height;
    /// <summary>
    /// 今天是否已经让神树长高过(1:是)
    /// </summary>
    public int hasAdd;
}
