/*
 * Shows the fighting-power ranking of lineups. On the left is a scrolling list of ranked entries;
 * for the selected entry the window shows its details, skills, 3D model and soul/talent effects.
 * The controller opens the window with the first page of OrganismRankNetData and closes the main
 * window. InitPlantRankWindow builds one row per loaded entry, and each row's click calls back
 * into InitOnePlantInfo with its list index. Paging uses pages of 30 ranks, up to page 5: holding
 * the scroll bar at the bottom pages forward, fetching from the server only when that page is not
 * yet in plantrankData.orgs, and holding it at the top pages back.
 */
using UnityEngine;
using LitJson;
using System;

//阵营排行窗口
public class PlantRankWindow : NGUI_windowBase
{
    private PlantRankWindowControl plantRankWindowControl;//阵营排行窗口控制器
    public UILabel PlantLevelLabel;//阵营等级
    public UILabel PlayNameLabel;//阵营主人姓名标签
    public UILabel TimeLabel;//前30名刷新时间
    public UILabel[] Skills;//阵营技能数组
    public UISprite SpriteQuality;//阵营资质图片
    public UILabel RankLabel;//阵营排行
    public Transform Talent;//阵营天赋背景
    public GameObject TalentIconSprite;//天赋贴图
    public PlantRankTalentTips TalentLabel;//阵营天赋文本
    public PlantRankSoulTips SoulLabel;//阵营灵魂球文本
    /// <summary>
    /// Soul level, clamped to 10, whose effects are currently shown; ShowSoulBall recreates the
    /// effects only when the new level differs from this.
    /// </summary>
    public int currentSoulBallLv = 0;//当前灵魂宝珠等级
    public UIScrollBar ScrollBar;//滑动条
    public ArtBigNumController fightnumLabel;//阵营战斗力文本
    /// <summary>
    /// Effect objects created by ShowSoulBall under Talent; they are destroyed and replaced on each
    /// level change and destroyed when the level is 0.
    /// </summary>
    GameObject soulBall;//灵魂球动画
    GameObject talentEffect;//天赋球动画
    /// <summary>
    /// Parent of the displayed model; InitOrgDetail destroys all of its children before adding the
    /// next model.
    /// </summary>
    public GameObject lastObj;//阵容详情模型
    int rank = 0;//阵容排行
    public GameObject PlayerRankInfoRoot;//玩家排行列表根节点
    public PlantSoulButton plantSoulButton;//阵营灵魂按钮
    public PlantTalentButton plantTalentButton;//阵营天赋按钮
    /// <summary>
    /// All entries loaded so far; server pages are appended in order, and UpdateRankData reads page
    /// n starting at index (n-1)*30.
    /// </summary>
    private OrganismRankNetData plantrankData = null;//玩家排行数据
    /// <summary>
    /// Next list index to bind in UpdateRankData; UpdateRankData overwrites the value set in
    /// InitPlantRankWindow before reading it.
    /// </summary>
    private int currrentIndex = 0;//当前索引

    public GameObject RankTemplate;//排行模板
    /// <summary>
    /// 1-based page number; each page holds 30 ranks and the scroll handler keeps it between 1 and
    /// 5.
    /// </summary>
    private int currentRankInterval = 1;//当前拉取排名等级，30名为一个等级。
    /// <summary>
    /// Time.deltaTime summed over onChange calls while the bar sits at one end; a page change needs
    /// more than 0.5, and a finished drag resets it.
    /// </summary>
    private float scrollTime = 0;//记录
    /// <summary>
    /// isRequesting is set while a server page request is in flight; isAllowUpdate enables forward
    /// paging and is cleared on a page change until Update's cooldown ends; isUpdating marks that
    /// the current drag already changed page and is cleared when the drag finishes; isScrolling
    /// means the cooldown is running.
    /// </summary>
    private bool isRequesting = false;//是否正在请求数据
    private bool isAllowUpdate = true;//是否允许拉取数据
    private bool isUpdating = false;//是否正在更新数据
    private bool isScrolling = false;//是否正在滚动
    /// <summary>
    /// Seconds left in the cooldown after a page change; Update counts it down and then resets it
    /// to 2.
    /// </summary>
    private float delayTime = 2;
    /// <summary>
    /// Rows are created only here, one per entry of the first page, and UpdateRankData later reuses
    /// exactly these rows for every page.
    /// </summary>
    public void InitPlantRankWindow(OrganismRankNetData plantrankData)
    {
        this.plantrankData = plantrankData;
        currrentIndex = plantrankData.orgs.Count - 1;
        for (int i = 0; i < plantrankData.orgs.Count; i++)
        {
            GameObject FighterRankInfo = Instantiate(RankTemplate) as GameObject;
            // Each row takes the list root's layer, sits at z -1 under it and gets this window as
            // fatherWindow, so its click reaches InitOnePlantInfo.
            FighterRankInfo.layer = PlayerRankInfoRoot.layer;
            FighterRankInfo.SetActive(true);
            FighterRankInfo.transform.parent = PlayerRankInfoRoot.transform;
            FighterRankInfo.transform.localPosition = Vector3.forward * -1;
            FighterRankInfo.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            FighterRankInfo.transform.localScale = Vector3.one;
            FighterRankInfo.name = "PlaInfo" + i;
            PlayerInfoRank infoRank = FighterRankInfo.GetComponent<PlayerInfoRank>();
            // Rows are bound with their absolute index into plantrankData.orgs.
            infoRank.InitPlayerInfoButton(plantrankData.orgs[i], i);
        }
        // Details are shown only when there is at least one entry, because InitOnePlantInfo
        // indexes the list directly.
        if (plantrankData.orgs.Count > 0)
        {
            InitOnePlantInfo(0);
        }
        TimeLabel.gameObject.SetActive(true);
        PlayerRankInfoRoot.GetComponent<UIGrid>().repositionNow = true;
        // Ending a drag on the panel or on the bar clears isUpdating and the timer, so each drag
        // can cause at most one page change.
        PlayerRankInfoRoot.transform.parent.GetComponent<UIDraggablePanel>().onDragFinished += delegate()
        {
            scrollTime = 0;
            isUpdating = false;
        };
        ScrollBar.onDragFinished += delegate()
        {
            scrollTime = 0;
            isUpdating = false;
        };
        ScrollBar.onChange = delegate(UIScrollBar bar)
        {
            // Forward paging needs the bar near the bottom, no pending request, no page change yet
            // in this drag, and no running cooldown.
            if (bar.scrollValue > 0.98f && !isRequesting && !isUpdating && isAllowUpdate)
            {
                scrollTime += Time.deltaTime;
                if (scrollTime > 0.5f)
                {
                    isAllowUpdate = false;
                    isUpdating = true;
                    scrollTime = 0;
                    // Page 5 is the last page. Stepping past it restores 5 and returns with
                    // isAllowUpdate still false and no cooldown started, so forward paging stays
                    // off until a backward page starts the cooldown.
                    currentRankInterval = currentRankInterval + 1;
                    if (currentRankInterval > 5)
                    {
                        currentRankInterval = 5;
                        return;
                    }
                    isScrolling = true;
                    isRequesting = true;
                    // A fetch happens only when the page's first index is past the loaded entries.
                    // Going from page 1 to 2 with 30 entries loaded gives 30 >= 30, so page 2 is
                    // requested; returning later to page 2 with 60 loaded gives 30 < 60, so cached
                    // entries are used.
                    if ((currentRankInterval - 1) * 30 >= plantrankData.orgs.Count)
                    {
                        GameManager.GetInstance().OrganismManager.GetOrgFightRank(currentRankInterval
                        , delegate(object obj)
                        {
                            // Returned entries are appended in order; a null result or a null list
                            // adds nothing, but the rows are still refreshed.
                            OrganismRankNetData orgRankNetData = obj as OrganismRankNetData;

                            if (orgRankNetData != null && orgRankNetData.orgs != null)
                            {
                                foreach (var org in orgRankNetData.orgs)
                                {
                                    plantrankData.orgs.Add(org);
                                }
                            }
                            UpdateRankData();
                            // Moves the bar near the top for the new page; 0.01 is below the 0.02
                            // threshold, but isUpdating is still true, so this does not page back.
                            ScrollBar.scrollValue = 0.01f;
                            isRequesting = false;
                        }, null);
                    }
                    else
                    {
                        UpdateRankData();
                        isRequesting = false;
                    }
                }
            }
            else if (bar.scrollValue < 0.02f && !isUpdating)
            {

                // Backward paging checks only isUpdating, not isRequesting or the cooldown; the
                // hold time again has to exceed 0.5.
                scrollTime += Time.deltaTime;
                if (scrollTime > 0.5f)
                {
                    isUpdating = true;
                    scrollTime = 0;
                    // On page 1 the handler only uses up this drag's page change and stays at the
                    // top.
                    if (currentRankInterval == 1)
                    {
                        return;
                    }
                    isScrolling = true;
                    isAllowUpdate = false;
                    currentRankInterval = currentRankInterval - 1;
                    if (currentRankInterval < 1)
                    {
                        currentRankInterval = 1;
                    }
                    // Puts the bar near the bottom so the previous page is viewed from its end;
                    // 0.99 is above 0.98, but isUpdating and isAllowUpdate block an immediate
                    // forward page.
                    ScrollBar.scrollValue = 0.99f;
                    UpdateRankData();
                }
            }
        };
    }

    protected override void Update()
    {
        base.Update();
        // After a page change, forward paging is enabled again once 2 seconds of frames have
        // passed.
        if (isScrolling)
        {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                isScrolling = false;
                delayTime = 2;
                isAllowUpdate = true;
            }
        }
    }

    /// <summary>
    /// 更新当前玩家排行数据
    /// </summary>
    private void UpdateRankData()
    {
        // Page n starts at index (n-1)*30, so page 3 starts at 60.
        currrentIndex = (currentRankInterval - 1) * 30;

        // Existing rows are reused in order, and rows past the loaded data are hidden. On page 3
        // with 75 entries, rows 0-14 are bound to indices 60-74 and rows 15-29 are hidden.
        for (int i = 0; i < 30 && i < PlayerRankInfoRoot.transform.childCount; i++)
        {
            Transform child = PlayerRankInfoRoot.transform.GetChild(i);
            child.gameObject.SetActive(true);
            PlayerInfoRank infoRank = child.GetComponent<PlayerInfoRank>();
            if (currrentIndex >= plantrankData.orgs.Count || currrentIndex < 0)
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                infoRank.InitPlayerInfoButton(plantrankData.orgs[currrentIndex], currrentIndex);
                currrentIndex++;
            }
        }
    }

    /// <summary>
    /// 初始化阵营排行窗口数据
    /// </summary>
    /// <param name="index">排行索引</param>
    public void InitOnePlantInfo(int index)
    {
        // index is an absolute index into plantrankData.orgs: 0 from InitPlantRankWindow, or a
        // row's stored index on click.
        RankOrgansimData orgData = plantrankData.orgs[index];
        //刷新天赋数据
        plantTalentButton.SetPlantTalentInfo(orgData.tals);
        RankLabel.text = orgData.rank.ToString();
        fightnumLabel.ShowBigNumber(orgData.fighting.ToString());
        PlantLevelLabel.text = "lv." + orgData.grade.ToString();
        PlayNameLabel.text = orgData.nickname.ToString();
        if (orgData != null)
        {
            // The sprite name is built from the quality id, so id 3 gives quality_3.
            SpriteQuality.spriteName = "quality_" + orgData.quality_id.ToString();//阵营资质ID
        }
        // Slot i shows skill i because both counters advance together. A slot is hidden when
        // skills is null, when i is past the skill list, or when the skill lookup returns null.
        int skillIndex = 0;
        int skillid = 0;
        //刷新技能数据
        while (skillIndex < Skills.Length)
        {
            SkillInfo skilltemp = null;
            if (orgData.skills != null)
            {
                if (skillid < orgData.skills.Count)
                {
                    skilltemp = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(orgData.skills[skillid].id);//阵营技能信息
                }

                if (skilltemp != null)
                {
                    Skills[skillIndex].gameObject.SetActive(true);
                    Skills[skillIndex].text = "lv." + skilltemp.grade.ToString() + " " + skilltemp.name;//技能文本
                }
                else
                {
                    Skills[skillIndex].gameObject.SetActive(false);
                }
            }
            else
            {
                Skills[skillIndex].gameObject.SetActive(false);
            }
            skillIndex++;
            skillid++;
        }
        InitOrgDetail(plantrankData.orgs[index]);
    }

    /// <summary>
    /// 初始化播放动画
    /// </summary>
    /// <param name="rankdata"></param>
    public void InitOrgDetail(RankOrgansimData rankdata)
    {    //删除上次模型
        // Destroy takes effect only at the end of the frame, so childCount stays the same while
        // this loop walks the children by index.
        for (int i = 0; i < lastObj.transform.childCount; i++)
        {
            GameObject mos = lastObj.transform.GetChild(i).gameObject;
            Destroy(mos);
        }
        GameObject resObj = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(rankdata.prototype_id, true);
        resObj.GetComponent<PVZ_organisms_ctrl>().isIco = true;
        // A temporary info object for the same prototype gives CreateQualityEffect the quality to
        // show on the model.
        OrganismsInfo info = GameManager.GetInstance().OrganismManager.CreateTempOrganism(rankdata.prototype_id);
        GameManager.GetInstance().BattleManager.CreateQualityEffect(resObj, info);
        resObj.transform.parent = lastObj.transform;
        // A fixed local offset and a 1.1 scale place the model inside the detail area.
        resObj.transform.localPosition = new Vector3(0, -115, -10);
        resObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        ShowSoulBall(rankdata.soul);//初始化灵魂球数据
    }

    /// <summary>
    /// 显示灵魂球
    /// </summary>
    /// <param name="soulLv">宝珠等级</param>
    public void ShowSoulBall(int soulLv)
    {
        // The soul button gets the level before the clamp below, so its tips receive the full
        // value.
        plantSoulButton.GradeSoul = soulLv;
        try
        {
            int soulLevelTemp = soulLv;
            // Levels above 10 use the level-10 effects, so 12 loads the assets ending in 10.
            if (soulLevelTemp > 10)
            {
                soulLv = 10;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
        // Level 0 removes both effects and hides the talent background.
        if (soulLv == 0)
        {
            Destroy(soulBall);
        }
        else if (soulLv != currentSoulBallLv)
        {
            // A changed, nonzero level replaces the soul ball with that level's effect under
            // Talent.
            Destroy(soulBall);
            string namePath = "PVZ/Effect/Tianfu_effect/Effect_LingHunQiu/Effect_LingHunQiu_";
            soulBall = GameManager.GetInstance().NGUIManager.CreateEffect(namePath + soulLv);
            soulBall.transform.parent = Talent;
            soulBall.transform.localPosition = new Vector3(66, 25, -60);
            soulBall.transform.localScale = Vector3.one;
        }
        if (soulLv == 0)
        {
            Talent.gameObject.SetActive(false);
            Destroy(talentEffect);
        }
        else if (soulLv != 0 && !TalentIconSprite.activeSelf)
        {
            // When the level is unchanged and nonzero, the background is turned on only if
            // TalentIconSprite is inactive.
            Talent.gameObject.SetActive(true);
        }
        // The talent effect follows the same change rule and also turns the background on.
        if (soulLv != 0 && soulLv != currentSoulBallLv)
        {
            Destroy(talentEffect);
            Talent.gameObject.SetActive(true);
            string namePath = "PVZ/Effect/Tianfu_effect/Effect_TianFuQiu/Effect_TianFuQiu_";
            talentEffect = GameManager.GetInstance().NGUIManager.CreateEffect(namePath + soulLv);
            talentEffect.transform.parent = Talent;
            talentEffect.transform.localScale = 0.8f * Vector3.one;
            talentEffect.transform.localPosition = new Vector3(-80, 28, -60);
        }
        // Stores the clamped level, so a level of 12 followed by 15 keeps the level-10 effects
        // without reloading them.
        currentSoulBallLv = UnityUtilty.ConvertData<int>(soulLv);
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="button"></param>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            // Return reopens the main window through the controller, then hides this window.
            case "ReturnButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                PlantRankWindowControl rankWhdControl = GameManager.GetInstance().UIControlManager.GetControl<PlantRankWindowControl>() as PlantRankWindowControl;
                rankWhdControl.OpenMainWindow();
                HideWindow();
                break;
        }
    }
}

/// <summary>
/// 阵营排行窗口控制器
/// </summary>
public class PlantRankWindowControl : ControlBase
{
    /// <summary>
    /// Window instance set by OpenRankWindow; CloseWindow uses it, so OpenRankWindow has to run
    /// first.
    /// </summary>
    private PlantRankWindow plantRank;//阵营排行窗口
    OrganismRankNetData organismRankNetData;//阵营排行窗口数据
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 获取控制器名称
    /// </summary>
    /// <returns>控制器名称</returns>
    public override string GetControlName()
    {
        // The control is identified by its own type name.
        return typeof(PlantRankWindowControl).ToString();
    }

    /// <summary>
    /// 关闭排行窗口
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        plantRank.HideWindow();
    }

    /// <summary>
    /// Opens and fills the rank window, then closes the main window; the window's Return button
    /// reverses this through OpenMainWindow.
    /// </summary>
    public void OpenRankWindow(OrganismRankNetData rankdata)
    {
        plantRank = GameManager.GetInstance().NGUIManager.OpenWindow<PlantRankWindow>("PlantRankWindow");
        plantRank.InitPlantRankWindow(rankdata);
        CloseMainWindow();
    }

    private void CloseMainWindow()
    {
        MainWindowControl mainWhdControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWhdControl.CloseWindow();
    }

    public void OpenMainWindow()
    {
        MainWindowControl mainWhdControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWhdControl.OpenWindow();
    }
}
