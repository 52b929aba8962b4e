/*
 * Shows the arena ranking board: a row of rank-level tabs, a current/previous season switch, and a
 * scrolling list of ranked players. Choosing a level or a season calls RequestArenaRankList, which
 * slides the old list out while the server request runs. The hasClear and hasReadyShowData flags
 * let whichever finishes last, the slide-out or the reply, build the new rows and slide them back
 * in. rankListData holds the latest reply. InitArenaRankWindow must run first, since it creates
 * the tabs and the first list.
 */
using UnityEngine;

public class ArenaRankWindow : NGUI_windowBase
{
    
    public UILabel MyRankLabel;//我的排名。

    public UIGrid RankLevelButtonRoot;//排名等级按钮根节点。
    public GameObject RankLevelButtonTemplate;//排名等级按钮模板。

    public UIGrid RankPlayerInfoButtonRoot;//排名玩家信息按钮根节点
    public GameObject RankPlayerInfoButtonTemplate;//排名玩家信息按钮模板。

    #region 属性。
    /// <summary>
    /// Level used by the last request. It stays 0 until a tab calls RequestArenaRankList, so the
    /// season tabs re-request level 0 until then.
    /// </summary>
    private int currentRankLevel;//当前排名等级。
    /// <summary>
    /// 1 requests the running season's list and any other value requests the previous season's
    /// list; the season tabs set it to 1 or 0.
    /// </summary>
    private int currentRankTime;//当前排名届数。

    /// <summary>
    /// Set only when a non-null reply arrives, and cleared at the start of every request so a stale
    /// list is not shown.
    /// </summary>
    private bool hasReadyShowData;//是否已经有了数据可以显示了。
    /// <summary>
    /// Set once the slide-out tween has finished and the old rows are destroyed. OnMovePosComplete
    /// and the request callback both check it before building rows.
    /// </summary>
    private bool hasClear;//排名列表是否已经清理好了。 

    private ArenaRankListData rankListData;//当前排名等级下的排名数据。

    #endregion




    #region Public方法。
    /// <summary>
    /// 初始化竞技场排名界面。
    /// </summary>
    /// <param name="rankListData">Rank list data.</param>
    public void InitArenaRankWindow(ArenaRankListData rankListData, string myRank)
    {

        MyRankLabel.text = myRank;//设置我的排名。

         //设置当前排名类型。
        currentRankTime = 1;//设置为这一届，去请求。
       

        SetWindowCollider();//设置窗口碰撞，让窗口拦截触碰事件。

        AddArenaRankLevelButtons();//添加竞技场排名等级按钮。

        // The first list is built straight from the passed data, without the slide-out tween or
        // the flags; the field rankListData is not set here.
        AddArenaRankPlayerInfoButtons(rankListData);//添加竞技场排名List。


    }



    //设置当前点击按钮。
    ArenaRankLevelButton currentHotButton;
    ArenaRankLevelButton LastHotButton;
    /// <summary>
    /// Highlights the given tab, turns off the tab highlighted before it, then remembers the new
    /// one. A null argument only unhighlights the last tab. Passing the same tab twice in a row
    /// sets it on and then off, so it ends unhighlighted.
    /// </summary>
    public void SetCurrentHotButton(ArenaRankLevelButton rankLevelButton)
    {
        currentHotButton = rankLevelButton;
        if (currentHotButton != null)
        {
            currentHotButton.SetButton(true);
        }

        if (LastHotButton != null)
        {
            LastHotButton.SetButton(false);
        }
        LastHotButton = currentHotButton;
    }
    #endregion

    #region 私有方法。
    /// <summary>
    /// 添加竞技场排名等级按钮。
    /// </summary>
    void AddArenaRankLevelButtons()
    {
        // CeilToInt(12) is 12, and minus 1 gives 11 tabs, indexed 0 through 10; each index is
        // passed to InitArenaRankLevelButton.
        int buttonCount = Mathf.CeilToInt(12) - 1;
        for (int i = 0; i < buttonCount; i++)
        {
            GameObject go = Instantiate(RankLevelButtonTemplate) as GameObject;
            go.SetActive(true);
            go.transform.parent = RankLevelButtonRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            //设置事件。
            ArenaRankLevelButton rankLevelButton = go.GetComponent<ArenaRankLevelButton>();
            // The tab needs this window as its parent so that its click can reach
            // SetCurrentHotButton and RequestArenaRankList.
            rankLevelButton.setFatherWindow(this);
            rankLevelButton.InitArenaRankLevelButton(i);
        }
        // Makes the UIGrid lay out the new children on its next update; without it every tab would
        // stay at the zero position set above.
        RankLevelButtonRoot.repositionNow = true;//激活grid。
    }
    /// <summary>
    /// 清理旧的Arena排行榜按钮。
    /// </summary>

    void ClearArenaRankPlayerButtons()
    {
        // Cleared before the tween starts, so a reply that arrives mid-slide waits instead of
        // adding rows to the old list.
        hasClear = false;//设置列表清理标识。
        // Tweens a float from 130 to -240 over 0.3 s and feeds it to UpdatePos on each frame.
        // iTween then calls OnMovePosComplete by name on this GameObject, so both methods must
        // keep these names.
        iTween.ValueTo(gameObject, iTween.Hash("from", 130, "to", -240, "onupdate", "UpdatePos", "time", 0.3f, "oncomplete", "OnMovePosComplete"));

    }

    private void OnMovePosComplete()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this
        // forward loop runs.
        for (int i = 0; i < RankPlayerInfoButtonRoot.transform.childCount; i++)
        {
            Transform go = RankPlayerInfoButtonRoot.transform.GetChild(i);
            if (go != null)
            {
                Destroy(go.gameObject);
            }
        }
        hasClear = true;//设置为排行榜列表已经清理。

        // If the reply came in during the slide, the list is built here; otherwise the request
        // callback builds it when the reply arrives.
        if (hasReadyShowData)
        {
            if (rankListData != null)
            {
                //添加新的排行榜列表。
                AddArenaRankPlayerInfoButtons(rankListData);
            }
            //显示新的竞技场排行榜列表。
            ShowArenaRankPlayerButtons();
        }
    }

    /// <summary>
    /// Moves only the Y of the list root and keeps X and Z.
    /// </summary>
    private void UpdatePos(float pos)
    {
        Vector3 cenPos = RankPlayerInfoButtonRoot.transform.localPosition;
        RankPlayerInfoButtonRoot.transform.localPosition = new Vector3(cenPos.x, pos, cenPos.z);//设置位置。
    }

    /// <summary>
    /// 显示竞技场玩家排行榜信息。
    /// </summary>
    void ShowArenaRankPlayerButtons()
    {
        // Reverse of the slide-out, from -240 back to 130, with no completion callback.
        iTween.ValueTo(gameObject, iTween.Hash("from", -240, "to", 130, "onupdate", "UpdatePos", "time", 0.3f));
    }
    /// <summary>
    /// 添加竞技场排名玩家列表。
    /// </summary>
    void AddArenaRankPlayerInfoButtons(ArenaRankListData rankListData)
    {

        // A null reply or a null rank_list leaves the list empty.
        if (rankListData == null || rankListData.rank_list == null)
        {
            return;
        }


        //设置scrool View的位置。
        Vector3 pos = UnityUtilty.ChangeVector3(RankPlayerInfoButtonRoot.transform.parent.transform.localPosition, VectorPart.Y, 0f);
        // Resets the scroll view's parent to Y 0 and the panel's clip range Y to 0, so the new
        // list starts at the top instead of at the old scroll offset.
        RankPlayerInfoButtonRoot.transform.parent.transform.localPosition = pos;

        //设置裁剪偏移量。
        UIPanel uiPanel = RankPlayerInfoButtonRoot.transform.parent.GetComponent<UIPanel>();
        uiPanel.clipRange = new Vector4(uiPanel.clipRange.x, 0, uiPanel.clipRange.z, uiPanel.clipRange.w);

        foreach (ArenaRankInfo info in rankListData.rank_list)
        {
            GameObject go = Instantiate(RankPlayerInfoButtonTemplate) as GameObject;
            go.SetActive(true);
            go.transform.parent = RankPlayerInfoButtonRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            //初始化Arena排名玩家列表。
            ArenaRankPlayerInfoButton arenaRankPlayerInfoButton = go.GetComponent<ArenaRankPlayerInfoButton>();
            arenaRankPlayerInfoButton.InitArenaRankPlayerInfo(info);
        }

        RankPlayerInfoButtonRoot.repositionNow = true;//激活grid。

    }
    #endregion

    #region Arena Rank 特定实现部分。
    /// <summary>
    /// 请求Arena排名等级的玩家信息。
    /// </summary>
    /// <param name="rankLevel">Rank level.</param>
    public void RequestArenaRankList(int rankLevel)
    {
        currentRankLevel = rankLevel;
        // Logs the season flag as an error-level message on every request.
        Debug.LogError("request time::" + currentRankTime);
        hasReadyShowData = false;
        // The slide-out starts before the request so that both run at the same time; see hasClear.
        ClearArenaRankPlayerButtons();

        if (currentRankTime == 1)//当前排名，因为这一届还在继续 第一届的时候
        {
            ArenaControl arenaControl = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
            arenaControl.RequestCurrentArenaRankList(currentRankLevel, delegate(object obj)
            {
                // A reply that is not ArenaRankListData becomes null, so nothing is shown and the
                // list stays cleared. The failure callback is null.
                rankListData = obj as ArenaRankListData;
                if (rankListData != null)
                {
                    hasReadyShowData = true;
                    if (hasClear)
                    {
                        //添加新的排行榜列表。
                        AddArenaRankPlayerInfoButtons(rankListData);
                        //显示新的竞技场排行榜列表。
                        ShowArenaRankPlayerButtons();
                    }
                }
            }, null);
        }
        else//上届排名
        {
            ArenaControl arenaControl = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
            arenaControl.RequestLastArenaRankList(currentRankLevel, delegate(object obj)
            {
                rankListData = obj as ArenaRankListData;
                if (rankListData != null)
                {
                    hasReadyShowData = true;
                    if (hasClear)
                    {
                        //添加新的排行榜列表。
                        AddArenaRankPlayerInfoButtons(rankListData);
                        //显示新的竞技场排行榜列表。
                        ShowArenaRankPlayerButtons();
                    }
                }
            }, null);
        }
    }
    #endregion

    #region 点击事件。
    /// <summary>
    /// 按钮响应事件
    /// </summary>
    /// <param name="button"></param>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "ReturnButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.HideWindow(true);
                break;

            //点击切换界面为"前一界"，上一届。
            case "OldRank":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Switches to the previous season. The selected tab gets the selected sprite, a
                // height of 70 and a yellow label, and the other tab goes back to a height of 50
                // and a white label. The list for the current level is then fetched again.
                currentRankTime = 0;
                Vector3 scale = oldTagSprite.transform.localScale;
                oldTagSprite.spriteName = "SelectedTagBtn1";
                OldRankLabel.transform.localPosition = new Vector3(1,10,0);
                OldRankLabel.color = Color.yellow;
                oldTagSprite.transform.localScale = new Vector3(scale.x, 70, scale.z);

                NowTagsSprite.spriteName = "TagBtn1";
                NowTagsSprite.transform.localScale = new Vector3(NowTagsSprite.transform.localScale.x, 50, NowTagsSprite.transform.localScale.z);
                NowRankLabel.transform.localPosition = new Vector3(4, 3, 0);
                NowRankLabel.color = Color.white;

                RequestArenaRankList(currentRankLevel);
                break;

            //点击切换界面为当前排名，这一届。
            case "NowRank":
                // The selected tab here is set to a height of 57, not the 70 used for the other
                // tab.
                Vector3 scale1 = NowTagsSprite.transform.localScale;
                NowTagsSprite.spriteName = "SelectedTagBtn1";
                NowTagsSprite.transform.localScale = new Vector3(scale1.x, 57, scale1.z);

                NowRankLabel.transform.localPosition = new Vector3(1, 10, 0);
                NowRankLabel.color = Color.yellow;

                oldTagSprite.spriteName = "TagBtn1";
                oldTagSprite.transform.localScale = new Vector3(oldTagSprite.transform.localScale.x, 50, oldTagSprite.transform.localScale.z);
                OldRankLabel.transform.localPosition = new Vector3(4, 3, 0);
                OldRankLabel.color = Color.white;

                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Set after the visuals and just before the request, which reads it to choose the
                // current-season call.
                currentRankTime = 1;
                RequestArenaRankList(currentRankLevel);
                break;
        }
    }

    public UISprite oldTagSprite;
    public UISprite NowTagsSprite;
    public UILabel NowRankLabel;
    public UILabel OldRankLabel;
    #endregion
}
