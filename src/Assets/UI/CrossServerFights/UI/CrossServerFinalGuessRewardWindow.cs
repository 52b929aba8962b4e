/*
 * Lists the cross-server final's guess groups in two tabs and sends the guess-award and guess-rank
 * requests. InitGuessRewardWindow stores the data and rebuilds one button per group, under either
 * the guessed container or the all container. It then restores the tab remembered in the parent
 * window's CurrentGuessType, which ShowAll and ShowGuessed keep up to date. Requests go through
 * RequestGuessInfoData, which queues one node holding its callbacks. Event_NetMessage later
 * matches the reply by request ID and description, parses it with LitJson and calls those
 * callbacks. The parent window must be a CrossServerFinalWindow, because the result of each `as`
 * cast is dereferenced directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CrossServerFinalGuessRewardWindow : NGUI_windowBase
{

    #region binding

    public CrossServerFinalAllGuessInfo allGuessInfo;

    public UILabel myGuess;

    public GameObject contentAllRoot;
    /// <summary>
    /// Each container carries a UIGrid that RefreshPanel repositions. Only one container is active
    /// at a time, and ShowAll and ShowGuessed use that to tell which tab is current.
    /// </summary>
    public GameObject contentGuessedRoot;

    public GameObject GuessGroupButtonTemplate;


    #endregion

    /// <summary>
    /// Set only in InitGuessRewardWindow from the myGuess text. It keeps its previous value when
    /// that text does not split into exactly two parts.
    /// </summary>
    private bool canGuess = false;
    public void InitGuessRewardWindow(CrossServerFinalAllGuessInfo allGuessInfo)
    {
        // The all tab is forced active first. So the ShowAll call below returns early and leaves
        // CurrentGuessType unchanged, while ShowGuessed still switches over.
        contentAllRoot.gameObject.SetActive(true);
        contentGuessedRoot.gameObject.SetActive(false);

        this.allGuessInfo = allGuessInfo;

        myGuess.text = allGuessInfo.myGuess;

        RefreshPanel();
        if ((fatherWindow as CrossServerFinalWindow).CurrentGuessType == 0)
        {
            ShowAll();
        }
        else
        {
            ShowGuessed();
        }

        // Example: "3/5" gives two different parts and sets canGuess true, and "5/5" sets it
        // false. Text with no slash, or with more than one, leaves it untouched.
        string[] split = allGuessInfo.myGuess.Split('/');
        if (split.Length == 2)
        {
            if (split[0] == split[1])
            {
                canGuess = false;
            }
            else
            {
                canGuess = true;
            }
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonAll")
        {
            ShowAll();
        }
        else if (gameObjName == "ButtonGuessed")
        {
            ShowGuessed();
        }
        else if (gameObjName == "ButtonGuessRank")
        {   
            OpenGuessRankInfoWindow();
        }
        else if (gameObjName == "ButtonClose")
        {
            HideWindow(true);
        }
    }

    /// <summary>
    /// 查看所有竞猜情况
    /// </summary>
    private void ShowAll()
    {
        if (contentAllRoot.gameObject.activeSelf)
        {
            return;
        }

        (fatherWindow as CrossServerFinalWindow).CurrentGuessType = 0;
        contentGuessedRoot.gameObject.SetActive(false);
        contentAllRoot.gameObject.SetActive(true);
    }

    /// <summary>
    /// 查看已竞猜情况
    /// </summary>
    private void ShowGuessed()
    {
        if (contentGuessedRoot.gameObject.activeSelf)
        {
            return;
        }

        (fatherWindow as CrossServerFinalWindow).CurrentGuessType = 1;
        contentGuessedRoot.gameObject.SetActive(true);
        contentAllRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// A nonzero my_guess files the clone under the guessed container and a zero files it under the
    /// all container. Only guessed clones are wired to the draggable panel above
    /// contentGuessedRoot.
    /// </summary>
    private void CreateGuessGroupButton(CrossServerFinalGuessInfo finalGuessInfo)
    {
        GameObject go = GameObject.Instantiate(GuessGroupButtonTemplate) as GameObject;
        go.SetActive(true);

        CrossServerGuessGroupButton button = go.GetComponent<CrossServerGuessGroupButton>();

        //已经竞猜过的应该被放到已经竞猜过的Grid去
        if (finalGuessInfo.my_guess != 0)
        {
            go.transform.parent = contentGuessedRoot.transform;

            //因为竞猜界面拥有一个powerful的horizontalPanel，所有的部件应该加上对应的UIDragPanelContents脚布
            go.GetComponent<UIDragPanelContents>().draggablePanel = contentGuessedRoot.transform.parent.GetComponent<UIDraggablePanel>();
        }
        else
        {
            go.transform.parent = contentAllRoot.transform;
        }

        // Assigning transform.parent keeps the clone's world transform, so local scale and
        // position are reset here. UIGrid sets the final layout when it repositions.
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, -3);

        button.setFatherWindow(this);
        button.InitGuessGroupButton(finalGuessInfo);


    }


    private void RefreshPanel()
    {
        // GameObject.Destroy is deferred to the end of the frame, so childCount stays fixed while
        // this loop indexes children by i.
        for (int i = 0; i < contentAllRoot.transform.childCount; i++)
        {
            GameObject.Destroy(contentAllRoot.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < contentGuessedRoot.transform.childCount; i++)
        {
            GameObject.Destroy(contentGuessedRoot.transform.GetChild(i).gameObject);
        }

        // An empty groups list leaves both containers empty.
        for (int i = 0; i < allGuessInfo.groups.Count; i++)
        {
            CreateGuessGroupButton(allGuessInfo.groups[i]);
        }


        contentAllRoot.GetComponent<UIGrid>().repositionNow = true;
        contentGuessedRoot.GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// 拉取竞猜榜信息数据
    /// </summary>
    private void RequestGuessInfoData(string interfaceName, string des, int requestId, Hashtable hash, System.Action<object> OnGetBattleDataSucessEvent, System.Action<object> OnGetBattleDataFailEvent)
    {
        string path = (GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/" + interfaceName);

        // A null table becomes an empty one so every request still carries the cookie.
        // Hashtable.Add throws if the caller already added a "pvz_ios_cookie" key.
        if (hash == null)
        {
            hash = new Hashtable();
        }
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        // Both callbacks are attached before BeginNetNodeList, so they are on the node when its
        // reply reaches Event_NetMessage.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(des, requestId, path, hash);
        node.onLoadRequestError = OnGetBattleDataFailEvent;
        node.onLoadRequestFinish = OnGetBattleDataSucessEvent;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 获取对应分组的竞猜奖励
    /// </summary>
    /// <param name="groupId"></param>
    public void RequestGetGuessAward(int groupId, System.Action OnSuessend)
    {
        // Only gid is sent, and no failure callback is given. The success lambda receives the
        // CrossServerFinalGuessReward parsed in Event_NetMessage.
        Hashtable hash = new Hashtable();
        hash.Add("gid", groupId);

        RequestGuessInfoData("GuessAward", "CrossServer_GetGuessAward", (int)PvzonlineNetManager.LocalRequest.CrossServer_GetGuessAward, hash, (obj) =>
        {
            // If the cast yields null, nothing is shown or added and OnSuessend is not called.
            CrossServerFinalGuessReward rewardInfo = obj as CrossServerFinalGuessReward;

            if (rewardInfo != null)
            {
                Debug.Log("竞猜奖励已经加到仓库1");
                //创建领取奖励界面
                var g = GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
                List<RewardToolInfo> rts = new List<RewardToolInfo>();
                RewardToolInfo rinfo = new RewardToolInfo(rewardInfo.tool_id, rewardInfo.amount);
                rts.Add(rinfo);
                g.InitRewadWindow(rts, null, true);

                GameManager.GetInstance().WareHouseManager.AddTool(rewardInfo.tool_id, rewardInfo.amount);

                Debug.Log("竞猜奖励已经加到仓库2");

                if (OnSuessend != null)
                {
                    OnSuessend();
                }
            }
            else
            {
                Debug.Log("finalGuessReward is null");
            }
        }, null);
    }

    /// <summary>
    /// 打开竞猜界面
    /// </summary>
    /// <param name="groupId"></param>
    public void RequestOpenGuessWindow(int groupId)
    {
        Debug.Log("groupId::" + groupId);
        (fatherWindow as CrossServerFinalWindow).OpenGuessWindow(groupId);
    }

    /// <summary>
    /// 打开竞猜榜界面
    /// </summary>
    private void OpenGuessRankInfoWindow()
    {


        // Only the cookie added by RequestGuessInfoData is sent. The callback opens the rank
        // window with the parsed data.
        RequestGuessInfoData("GuessRank", "GuessRank", (int)PvzonlineNetManager.LocalRequest.GuessRank, null, (obj) =>
        {
            CrossServerGuessRankInfo guessRankInfo = obj as CrossServerGuessRankInfo;

            var g = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerFinalGuessRankWindow>("CrossServerFinalGuessRankWindow");
            g.InitFinalGuessRankWindow(guessRankInfo);
        }, null);
    }

    public override void Event_NetMessage(NetRequestNode netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        if (netNode.ID == (int)PvzonlineNetManager.LocalRequest.GuessRank)
        {
            if (netNode.description == "GuessRank")
            {
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    if (netNode.onLoadRequestFinish != null)
                    {
                        try
                        {
                            // The GuessRank text is parsed only when a success callback is
                            // attached. A parse error is logged with the raw text and the callback
                            // is skipped.
                            CrossServerGuessRankInfo guessRankInfo = JsonMapper.ToObject<CrossServerGuessRankInfo>(netNode.netNode.text);
                            netNode.onLoadRequestFinish(guessRankInfo);
                        }
                        catch (System.Exception ex)
                        {
                            Debug.LogError(ex.Message + "  netData:" + netNode.netNode.text);
                        }
                    }
                }
            }
        }
        else if (netNode.ID == (int)PvzonlineNetManager.LocalRequest.CrossServer_GetGuessAward)
        {
            if (netNode.description == "CrossServer_GetGuessAward")
            {
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
                {
                    try
                    {
                        Debug.Log("text:::::" + netNode.netNode.text);
                        // The award text is parsed and logged before any callback. A parse failure
                        // therefore skips both callbacks and goes to the catch below.
                        CrossServerFinalGuessReward finalGuessReward = JsonMapper.ToObject<CrossServerFinalGuessReward>(netNode.netNode.text);
                        
                        Debug.Log("guessReward id ::" + finalGuessReward.tool_id + "  count:::" + finalGuessReward.amount);

                        if (netNode.onLoadRequestFinish != null)
                        {
                            netNode.onLoadRequestFinish(finalGuessReward);
                        }

                        if (netNode.onLoadRequestError != null)
                        {
                            netNode.onLoadRequestError(netNode.netNode.text);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError(ex.Message + "  netData:" + netNode.netNode.text);
                    }
                }
            }
        }
    }
}
