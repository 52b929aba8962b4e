/*
 * Plays back a battle from a server battle report and settles its result. InitBattle opens the
 * plant-selection window. StartBattleDirect either requests the report through network node 1000
 * or parses a given string. Once the JSON is parsed into GeneralBattleData, the BattleCtrl window
 * opens, the start animation plays, and then StartProcessBattleEvent and each organism's
 * StartAttack call each other, one report step at a time, until no step is left. BattleEndHandle
 * then refreshes the player's plant info and, depending on the result and battle type, requests a
 * reward (node 1001) before handing everything to BattleCtrl. Initialize must run first so network
 * replies reach ReceiveNetMessageHandle, and CleanAllBattleData resets the shared playback state
 * between battles.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using static PlayerDataClass;

using LitJson;
//解析战报管理器，用于构建战报解析模型
public class BattleManager : IDisposable, ManagerInterface
{
    //战报数据
    private BattleFightReport GeneralBattleData;

    //领地战的战报数据
    private BattleFightReportInTerritory TerritoryBattleData;

    //秘境的战报数据
    private StoneDungeonsCaveFightLog BijouFuBenBattleData;

    //跨服战的战报数据
    private finalFightLog SpanServerBattleData;

    //是否是世界Boss战
    public bool IsBossFight = false;
    //战斗标题，用于显示战斗信息
    private string battleClasseName;
    public BattleTitle battleTitle;

    //最后一个回合标志
    private bool isLastTurn = false;
    //战斗开始标识位
    public bool battleStart = false;
    //现存标签（可能会删掉）
    public List<BattleReportInfo> thisTurnList;
    //战斗之后升级的列表
    public List<levelupObj> levelUpOrgList;
    //战斗之后的信息
    public List<OrganismsInfo> afterBattleOrgList;
    //战斗结束后回调
    public System.Action BattleClearEventHandle;
    //战斗结束事件
    public System.Action OnBattleOverEvent;
    //结束战斗的处理回调
    public System.Action<object> OnQuitBattleEvent;
    //选择植物结束事件
    public System.Action<object> OnCancelChoosePlantlEvent;
    //战斗开始的放外部监听的方法
    public System.Action<object> OnStartBattleEvent;

    //===========我方的植物
    private Dictionary<int, PVZ_organisms_ctrl> assailantsListDict;
    /// <summary>
    /// Keyed by the organism Id from GetOrgInfo. It stays null until the first
    /// AddDefendersOrganismControl call and is set back to null by CleanAllBattleData.
    /// </summary>
    private Dictionary<int, PVZ_organisms_ctrl> defendersListDict;

    public PVZ_organisms_ctrl firstattackplantctrl; //第一个攻击的植物
    public List<PVZ_organisms_ctrl> hitplantctrl;   //被攻击到的植物
    public List<BattleSkill> attackerskillList;//技能特效飘血
    public List<BattleTalentSkill> talentskillList; //天赋特效飘血
    #region Controls

    /// <summary>
    /// Set only in OpenBattleWindow. ReStartPlayBattle, StartProcessBattleEvent, BattleEndHandle
    /// and CreateHitText all dereference it, so they need the battle window to have been opened
    /// first.
    /// </summary>
    private BattleCtrl battleContrl;
    public ChoosePlantCtrl ChoosePlantControl
    {
        get
        {
            // Looked up from UIControlManager on every access rather than cached.
            return GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>() as ChoosePlantCtrl;
        }
    }
    #endregion

    
    //当前战斗中所选择的所有的我方的植物的ID，通过“，”来分割
    private string myBattlePlantIds;

    #region basic info of battle
    //战斗是否结束
    private bool _isOver = false;
    /// <summary>
    /// Set when playback runs out of steps or when SkipBattle runs. StartProcessBattleEvent checks
    /// it first, so an attack callback still pending after a skip does nothing.
    /// </summary>
    private bool isbattleOver
    {
        get
        {
            return _isOver;
        }
        set
        {
            _isOver = value;
        }
    }
    //是否跳过战斗
    private bool isSkipBattleOver = false;
    /// <summary>
    /// Only SkipBattle sets this to true; ReStartPlayBattle and CleanAllBattleData clear it.
    /// </summary>
    public bool IsSkipBattleOver
    {
        get
        {
            return isSkipBattleOver;
        }
        private set
        {
            isSkipBattleOver = value;
        }
    }

    //战斗结束后的对方玩家信息
    public PlayerInfo BattleOpponentInfo;

    //获取当前战斗类型
    private BattleType battletype = BattleType.None;
    public BattleType GetCurrentBattleType() { return this.battletype; }

    //是否是访问模式
    private bool isVisitMode
    {
        get
        {
            // True for SpanServerFinal, or for Myhunt when the player's is_new equals 1. In this
            // mode no plant ids are recorded, and BattleEndHandle skips both the organism refresh
            // and the reward request.
            if (this.battletype == BattleType.SpanServerFinal || (this.battletype == BattleType.Myhunt && GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1))
            {
                return true;
            }
            return false;
        }
    }
    #endregion




    //当前一方回合结束
    private string lastSide = null;
    //战斗回合数
    public int totalCount = 0;
    /// <summary>
    /// Counts how many times the acting side changes between steps. For the acting sides assailant,
    /// assailant, defender, assailant it goes 0, 0, 1, 2. GetNextBattleProcess also reads it for
    /// the PVE round cap.
    /// </summary>
    public int huihe = 0;

    public UnityEngine.GameObject BattlewindowRoot
    {
        get
        {
            // Null until OpenBattleWindow has set battleContrl; SkipBattle iterates this root's
            // children.
            if (this.battleContrl != null)
                return this.battleContrl.GetBattleRoot();
            return null;
        }
    }

    //是否是PVE战斗
    public bool IsPVE = true;
    //BOSS大小
    public float BossSize = 1;

    #region

    public PVZ_organisms_ctrl GetAssailantsOrganismControlByOrgId(int orgId)
    {
        // Returns null when the dictionary has not been built or the id is absent. Unlike the
        // defender lookup, it logs nothing.
        if (this.assailantsListDict != null && this.assailantsListDict.ContainsKey(orgId))
        {
            return this.assailantsListDict[orgId];
        }
        return null;
    }

    public void AddAssailantsOrganismControl(PVZ_organisms_ctrl myplant)
    {
        if (this.assailantsListDict == null)
        {
            this.assailantsListDict = new Dictionary<int, PVZ_organisms_ctrl>();
        }
        // Assigning by Id means a second control with the same Id replaces the first.
        this.assailantsListDict[myplant.GetOrgInfo().Id] = myplant;
        if (!this.isVisitMode)
        {
           // The string starts null, and null concatenates as empty, so ids 12 then 7 give
           // "12,7,". BattleEndHandle trims the trailing comma before sending it.
           this.myBattlePlantIds += myplant.GetOrgInfo().Id + ",";
            
            Debug.LogError("the myBattlePlantIds::::::::::::" + this.myBattlePlantIds);
        }
    }

    public void AddDefendersOrganismControl(PVZ_organisms_ctrl enemyplant)
    {
        if (this.defendersListDict == null)
        {
            this.defendersListDict = new Dictionary<int, PVZ_organisms_ctrl>();
        }
        // As with assailants, a repeated Id overwrites the earlier control.
        this.defendersListDict[enemyplant.GetOrgInfo().Id] = enemyplant;
    }

    public PVZ_organisms_ctrl GetDefendersOrganismControlByOrgId(int orgId)
    {
        if (this.defendersListDict != null && this.defendersListDict.ContainsKey(orgId))
        {
            return this.defendersListDict[orgId];
        }
        // A miss here is logged, because StartProcessBattleEvent relies on every acting defender
        // id having a control.
        Debug.LogError("战斗敌方中没有id为" + orgId + "的植物。");
        return null;
    }
    #endregion
    #region Manager Interface implementation
    public void Initialize()
    {
        // Without this subscription, replies to the 1000 and 1001 nodes never reach this manager.
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }
    //Combine dispose and clean data from previous battle start
    public void Dispose()
    {
        // Only removes the network subscription; battle state is reset separately by
        // CleanAllBattleData.
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }
	#endregion

    #region  Battle flow
    //开始战斗，加载对战信息
    public void InitBattle(BattleType battleType, string url, Hashtable hash, List<MonsterInfo> monsterInfo, StoneFuBenInfo storefubeninfo)
    {
        // Stored before the selection window opens, because later parsing, round capping and end
        // handling all branch on battletype.
        this.battletype = battleType;
        //初始化选择植物界面

        //打开选择植物窗口
        this.ChoosePlantControl.OpenWindow();
        this.ChoosePlantControl.InitChoosePlantWindowForBattle(battletype, monsterInfo, storefubeninfo, url, hash);
        
    }

    //直接开始战斗
    public void StartBattleDirect(BattleType battleType, string url, Hashtable hash)
    {
        this.battletype = battleType;
        // The report arrives asynchronously and is handled in ReceiveNetMessageHandle under node
        // ID 1000.
        RequestBattleReport(url, hash);
    }

    //直接开始战斗
    public void StartBattleDirect(BattleType battleType, string battleDataStr)
    {
        this.battletype = battleType;
        // Synchronous path that parses the given report text immediately, with no network request.
        BattleNetDataHandle(battleDataStr);
    }
  

    //请求战斗数据
    public void RequestBattleReport(string url, Hashtable hash)
    {
        // The node ID 1000 and the description "BattleStart" must match the check in
        // ReceiveNetMessageHandle. The list is cleaned first so that only this node runs.
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(true);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.CreateNetNode("BattleStart", 1000, url, hash);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    public void RequestBattleReward(System.Action<object> OnGetBattleRewardSucessEvent, System.Action<object> OnGetBattleRewardFailEvent)
    {
        // The session cookie is sent with the request. The two callbacks are stored on the node,
        // and ReceiveNetMessageHandle calls one of them when the 1001 reply arrives.
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/reward/Lottery";
        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("BattleGetReward", 1001, url, hash);
        netNode.onLoadRequestError = OnGetBattleRewardFailEvent;
        netNode.onLoadRequestFinish = OnGetBattleRewardSucessEvent;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }



    #region  Prase data and display the battle result

    //解析战久数据
    private bool PraseBattleReport(string text)
    {
        try
        {
            // Returns true unless FormatJsonData throws.
            FormatJsonData(text);

            return true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + " mess:::" + text);
            return false;
        }


    }


    //获取战斗数据
    private void GetBattleData()
    {
        // For LingDi, Bijou and SpanServerFinal, GeneralBattleData is re-read from the inner log
        // of the wrapper object. For the other listed types it is only checked for null. The early
        // return leaves only this method, so BattleHandle still goes on.
        switch (battletype)
        {
            case BattleType.Myhunt:
            case BattleType.Frihunt:
            case BattleType.Darkhunt:
            case BattleType.World:
            case BattleType.DouJiground:
            case BattleType.SpanServerPreliminary:
                if (GeneralBattleData == null)
                {
                    Debug.LogError(" 战报为空，请检查!");
                    return;
                }
                break;
            case BattleType.LingDi:		//领地战斗
                if (TerritoryBattleData != null)	{
                    GeneralBattleData = TerritoryBattleData.fight;
                }
                break;
            case BattleType.Bijou:		//秘境战
                if (BijouFuBenBattleData != null){
                    GeneralBattleData = BijouFuBenBattleData.fightLog;
                }
                break;
            case BattleType.SpanServerFinal:		//跨服赛决赛战斗
                if (SpanServerBattleData != null)	{
                    GeneralBattleData = SpanServerBattleData.fightLog;
                }
                else {
                    Debug.LogError("SpanServerBattleData is null!");
                }
                Debug.LogError("SpanServerBattleData  ..................");
                break;
        }
    }

    //处理战斗
    private void BattleHandle()
    {
        // The order matters: the data must be set before InitBattleWindow receives it, and
        // battleContrl must exist before the start animation is played on it.
        GetBattleData();
        OpenBattleWindow();
        PlayBattleStartAnimation();
    }

    //播放开始动画
    private void PlayBattleStartAnimation()
    {
        // The total is computed before playback so the title can show "round of total" from the
        // first step.
        CalculateTotalCount();        
        // StartProcessBattleEvent is the completion callback, so the step loop begins only after
        // the start animation ends.
        this.battleContrl.PlayBattleStartAnimation(StartProcessBattleEvent);
    }
    //重新开始战斗
    public void ReStartPlayBattle()
    {
        //参数初始化
        this.isbattleOver = false;
        // Resets the playback cursor and round counters so GetNextBattleProcess starts again at
        // step 0. The report and the organism dictionaries are reused unchanged.
        this.IsSkipBattleOver = false;
        this.currentProcessIndex = -1;
        this.huihe = 0;
        this.lastSide = null;
        this.isLastTurn = false;
		// The window is reset with the same report, type and boss settings that were used at first
		// open.
		this.battleContrl.ResetBattleWindow(GeneralBattleData, battletype, IsBossFight, BossSize);
        PlayBattleStartAnimation();
    }



    //打开战斗窗口
    private void OpenBattleWindow()
    {
        this.battleContrl = GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>() as BattleCtrl;
		this.battleContrl.InitBattleWindow(GeneralBattleData,battletype,IsBossFight,BossSize);

        // Friend-hunt battles also broadcast a window message when the battle window opens.
        if (this.battletype == BattleType.Frihunt)
        {
            NGUIMessage msg = new NGUIMessage();
            msg.ExtralMessage = "New War is ing";
            GameManager.GetInstance().WindowEventManager.DispatchMessage(msg);
        }
    }

    //开始下一步
    private void StartProcessBattleEvent()
    {
        if (isbattleOver)
        {
            Debug.LogError("the isbattle                 Over");
            return;
        }

        // Each call advances the shared cursor by one, so the step is consumed even if no control
        // is found for it.
        BattleReportInfo processInfo = GetNextBattleProcess();
        if (processInfo != null)
        {
            PVZ_organisms_ctrl orgCtrl = null;
            // Only the type string "assailant" selects our side; any other value is looked up
            // among the defenders.
            if (processInfo.assailant.type == "assailant")
            {
                orgCtrl = this.GetAssailantsOrganismControlByOrgId(processInfo.assailant.id);
            }
            else
            {
                orgCtrl = this.GetDefendersOrganismControlByOrgId(processInfo.assailant.id);
            }

            if (orgCtrl != null)
            {
                // The first step only records the side. The round counter rises only when a later
                // step is taken by the other side.
                if (lastSide == null)
                {
                    lastSide = processInfo.assailant.type;
                }
                else
                {
                    if (processInfo.assailant.type != lastSide)
                    {
                        huihe++;
                        lastSide = processInfo.assailant.type;
                    }
                }

                this.battleContrl.battleTitleWin.UpdateHuiHe(huihe, totalCount);

                // Passing this method as the callback chains the steps: each finished attack
                // starts the next one. isLastTurn tells the organism that this is the final step.
                orgCtrl.StartAttack(isLastTurn, plant_state.Attacking, processInfo, StartProcessBattleEvent);
            }
        }
        else
        {
            Debug.LogError("========battle is over..........====");
            isbattleOver = true;
            // Natural end of playback: OnBattleOverEvent is handed on as the handler to run when
            // the end screen finishes, whereas SkipBattle passes null.
            BattleEndHandle(false, OnBattleOverEvent);
        }
    }

    //战斗结束的处理
    private void BattleEndHandle(bool isSkipBattle,System.Action battleOverHandle)
    {
        if (!isVisitMode)
        {
            // Turns "12,7," into "12,7" before the ids are sent to the warehouse request.
            if (!string.IsNullOrEmpty(this.myBattlePlantIds) && this.myBattlePlantIds.EndsWith(","))
            {
                this.myBattlePlantIds = this.myBattlePlantIds.Substring(0, this.myBattlePlantIds.Length - 1);
            }
            // The refreshed organism list comes back in this callback, so all end-screen calls
            // below happen only after that reply.
            GameManager.GetInstance().WareHouseManager.RequestUpdateBattleOrgInfo(this.myBattlePlantIds, (obj) => {
                OrganismInfoListNetData battleOrgsInfo = obj as OrganismInfoListNetData;
				// On a win, LingDi goes straight to the end screen with no reward. Every other
				// type requests a reward first, and on failure the end screen is still shown, with
				// a null reward.
				if (GeneralBattleData.is_winning == 1)
				{
                    if (this.battletype == BattleType.LingDi)
                    {
                        this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);
                    }
                    else
                    {
                        RequestBattleReward((rewardObj) =>
                        {
                            BattleRewardData reward = rewardObj as BattleRewardData;
                            this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, reward, battleOverHandle);
                        }, (ob) =>
                        {
                            this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);

                            Debug.LogError("load reward fail...............");
                        });
                    }

				}
				else if(battletype == BattleType.DouJiground || this.battletype == BattleType.SpanServerPreliminary) {
					RequestBattleReward((rewardObj) =>
					{
						BattleRewardData reward = rewardObj as BattleRewardData;
						this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, reward, battleOverHandle);
					}, (failReward) => {
						BattleRewardData reward = failReward as BattleRewardData;
						this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, reward, battleOverHandle);
					});
				}
                else
                {
                    // Losses in any other battle type show the end screen without a reward.
                    this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);
                }
            }, null);
        }
        else
        {
            // In visit mode the end screen gets neither organism info nor a reward.
            this.battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, null, null, battleOverHandle);
        }
    }



    #endregion




    #endregion




    #region Net message handle

    //获取战斗数据后直接处理
    private void BattleNetDataHandle(string text)
    {
        //解析战报数据
        if (PraseBattleReport(text))
        {
            //通知外面战斗开始
            if (this.OnStartBattleEvent != null)
                this.OnStartBattleEvent(null);
            // Listeners are notified before the window opens, and only when parsing succeeded.
            BattleHandle();
        }
    }

    //接受到netmessage的反馈
    private void ReceiveNetMessageHandle(NetRequestNode node, net_state state)
    {
        //当通过战斗前选择，进入战斗，发送战遇报告请求时
        if (node.ID == 1000 && node.description == "BattleStart")
        {
            // If the network check fails, a BattleStart reply is dropped silently and no battle
            // starts.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                BattleNetDataHandle(node.FormatResultText);
            }
        }//战斗胜利时，领地/秘境/天梯赛/英雄战领取奖励时发送领取奖励请求返回结果
        else if (node.ID == 1001 && node.description == "BattleGetReward")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {          
                try
                {
                    // A parse exception or a failed network check calls onLoadRequestError with
                    // null. A null parse result only logs, so neither callback runs.
                    BattleRewardData reward = JsonMapper.ToObject<BattleRewardData>(node.FormatResultText);
                    if (reward != null) {
                        node.onLoadRequestFinish(reward);
                    } else {
                        Debug.LogError("reward is nul........");
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message + "   " + node.FormatResultText);
                    node.onLoadRequestError(null);
                }

            }
            else
            {
                node.onLoadRequestError(null);
            }

        }



    }
    #endregion

    #region battle data calculate
    //当前解析数据位置
    private int currentProcessIndex = -1;
    //获取下一个战斗
    public BattleReportInfo GetNextBattleProcess()
    {
        // The cursor starts at -1, so the first call reads step 0. It still advances even when
        // null is returned.
        currentProcessIndex++;
        // Integer division caps PVE playback at huihe 38: 37/2+1 is 19 and continues, while 38/2+1
        // is 20 and stops. IsPVE is read from GameManager's BattleManager rather than from this
        // instance.
        if ((GameManager.GetInstance().BattleManager.IsPVE) && huihe / 2 + 1 >= 20)
        {
            return null;
        }
        if (GeneralBattleData != null && GeneralBattleData.proceses != null && GeneralBattleData.proceses.Count > currentProcessIndex)
        {
            // Marks the final report entry so that StartProcessBattleEvent passes isLastTurn=true
            // to its attack.
            if (currentProcessIndex == GeneralBattleData.proceses.Count - 1)
            {
                //最后一回合
                this.isLastTurn = true;
            }
            return GeneralBattleData.proceses[currentProcessIndex];
        }

        return null;
    }

    //记录第一个攻击者的orgid
    private int PlantID;
    /// <summary>
    /// Set in CalculateTotalCount to the attacker id of the first report step.
    /// </summary>
    public int GetPlantID() { return this.PlantID; }
    public void SetPlantID(int orgid) { this.PlantID = orgid; }

    //orgCtrl,我方第一个植物
    private PVZ_organisms_ctrl firstorgControl;

    //统计共有多少个回合
    private void CalculateTotalCount()
    {
        // The report must contain at least one process entry and one assailant, because entry 0 of
        // each is read unguarded below.
        if (GeneralBattleData == null)
        {
            this.totalCount = 0;
        }
        else
        {
            List<int> myOrgIds = new List<int>();
            for (int i = 0; i < GeneralBattleData.assailants.Count; i++)
            {
                myOrgIds.Add(GeneralBattleData.assailants[i].id);
            }

            SetPlantID(GeneralBattleData.proceses[0].assailant.id);
            // May be null if the first listed assailant has no registered control yet.
            firstorgControl = GetAssailantsOrganismControlByOrgId(GeneralBattleData.assailants[0].id);


            List<int> enemyOrgIds = new List<int>();
            for (int i = 0; i < GeneralBattleData.defenders.Count; i++)
            {
                enemyOrgIds.Add(GeneralBattleData.defenders[i].id);
            }
            this.totalCount = 0;
            // Stops one short of the end so that i+1 stays in range. A pair counts only when the
            // actor ids of consecutive steps belong to opposite sides. For example, the actors
            // mine, enemy, mine, enemy give 3 switches, and 3/2+1 gives 2 rounds.
            for (int i = 0; i < GeneralBattleData.proceses.Count - 1; i++)
            {
                int assailantId = GeneralBattleData.proceses[i].assailant.id;
                int defenderId = GeneralBattleData.proceses[i + 1].assailant.id;
                if ((myOrgIds.Contains(assailantId) && enemyOrgIds.Contains(defenderId)) || (enemyOrgIds.Contains(assailantId) && myOrgIds.Contains(defenderId)))
                {
                    this.totalCount++;
                }
            }
            this.totalCount = this.totalCount / 2 + 1;

            Debug.Log("回合数:" + this.totalCount);
        }
    }

    #endregion

    #region Methods helper

    public bool GetBattleIsOver()
    {
        return isbattleOver;
    }

    /// <summary>
    /// Clean all battle data.
    /// </summary>
    public void CleanAllBattleData()
    {
        // The type-specific report objects, battletype and battleContrl are left as they are;
        // FormatJsonData overwrites the wrapper for the type being parsed.
        this.BattleOpponentInfo = null;
        this.IsSkipBattleOver = false;
        this.battleTitle = null;
        this.isLastTurn = false;
        this.battleStart = false;
        this.thisTurnList = null;
        this.GeneralBattleData = null;
        this.levelUpOrgList = null;
        this.defendersListDict = null;
        this.assailantsListDict = null;
        this.afterBattleOrgList = null;
        this.IsBossFight = false;
        this.BossSize = 1;
        
        this.isbattleOver = false;
        
        this.currentProcessIndex = -1;
        this.IsPVE = true;
        this.totalCount = 0;
        this.huihe = 0;
        this.lastSide = null;
        this.PlantID = 0;
        this.myBattlePlantIds = null;

        // Switches the background music back to the default track as part of the reset.
        GameManager.GetInstance().AudioManager.CreateBackMusic("bgm_music");
    }

    /// <summary>
    /// Formats the json data.
    /// </summary>
    private void FormatJsonData(string BattleDataText)
    {
        try
        {

            // Only DouJiground, LingDi and Spanserver count as non-PVE. Every other type,
            // including SpanServerFinal and SpanServerPreliminary, gets the 20-round cap in
            // GetNextBattleProcess.
            if (battletype == BattleType.DouJiground || battletype == BattleType.LingDi || battletype == BattleType.Spanserver)
            {
                IsPVE = false;
            }
            else
            {
                IsPVE = true;
            }

            // Wrapped types are parsed into their own report class and then unwrapped into
            // GeneralBattleData. All remaining types are parsed directly as BattleFightReport.
            if (GetCurrentBattleType() == BattleType.LingDi)
            {
                TerritoryBattleData = JsonMapper.ToObject<BattleFightReportInTerritory>(BattleDataText);
                GeneralBattleData = TerritoryBattleData.fight;
            }
            else if (GetCurrentBattleType() == BattleType.SpanServerFinal)
            {
                SpanServerBattleData = JsonMapper.ToObject<finalFightLog>(BattleDataText);
                GeneralBattleData = SpanServerBattleData.fightLog;
            }
            else if (GetCurrentBattleType() == BattleType.Bijou)
            {
                BijouFuBenBattleData = JsonMapper.ToObject<StoneDungeonsCaveFightLog>(BattleDataText);
                GeneralBattleData = BijouFuBenBattleData.fightLog;
            }
            else if (GetCurrentBattleType() == BattleType.Myhunt || GetCurrentBattleType() == BattleType.SpanServerPreliminary || GetCurrentBattleType() == BattleType.Frihunt || GetCurrentBattleType() == BattleType.Darkhunt || GetCurrentBattleType() == BattleType.World)
            {
                GeneralBattleData = JsonMapper.ToObject<BattleFightReport>(BattleDataText);
            }
            else
            {
                GeneralBattleData = JsonMapper.ToObject<BattleFightReport>(BattleDataText);
            }

            
        }
        catch (System.Exception ex)
        {
            // Parse errors are logged and swallowed here, so GeneralBattleData keeps whatever
            // value it held before.
            Debug.Log(ex.Message + "   BattleDataText::: " + BattleDataText);
        }
    }

    public object GetCurrentBattleReportData()
    {
        // Wrapped types return their whole wrapper object and the listed plain types return
        // GeneralBattleData; any other type, such as Spanserver or None, gets null.
        switch (battletype)
        {
            case BattleType.LingDi: 
                return TerritoryBattleData;
            case BattleType.Myhunt:
            case BattleType.Frihunt:
            case BattleType.Darkhunt:
            case BattleType.World:
            case BattleType.DouJiground:
            case BattleType.SpanServerPreliminary:
                return GeneralBattleData;
            case BattleType.Bijou:
                return BijouFuBenBattleData;
            case BattleType.SpanServerFinal:
                return SpanServerBattleData;
        }
        return null;
    }

    //创建战斗过程中所用到的资源
    public UnityEngine.GameObject CreateBattleEffect(string EffectName)
    {
        // Returns the loaded resource cast with as, so it is null when the path is missing or the
        // object is not a GameObject.
        GameObject resource = (ResourceManager.LoadResource("PVZ/Effect/" + EffectName) as GameObject);
        return resource;
    }
    #endregion
    //跳过进入战斗结束界面
    public void SkipBattle()
    {
        // Runs at most once per playthrough. Setting both flags stops any pending step callback,
        // and every child of the battle root is destroyed before the end screen is requested with
        // no over-handler.
        if (isbattleOver == false)
        {
            isbattleOver = true;
            IsSkipBattleOver = true;
            foreach (Transform t in this.BattlewindowRoot.transform)
            {
                UnityEngine.Object.Destroy(t.gameObject);
            }
            BattleEndHandle(true, null);
        }

    }

    /// <summary>
    /// Mirrors the type test in FormatJsonData, but only assigns IsPVE in the non-PVE cases; for
    /// other types it returns true and leaves IsPVE unchanged.
    /// </summary>
    private bool IsPVEBattle()
    {
        switch (battletype)
        {
            case BattleType.Spanserver:
            case BattleType.DouJiground:
            case BattleType.LingDi:
                return IsPVE = false;
        }
        return true;
    }

    /// <summary>
    /// Keeps the order of foundList. An organism is added once for each defender with a matching
    /// id, so repeated defender ids produce repeated entries.
    /// </summary>
    private List<OrganismsInfo> chooseTargetOrgByID(List<OrganismsInfo> foundList, List<DefenderInfoData> defenders)
    {
        List<OrganismsInfo> Targets = new List<OrganismsInfo>();
        foreach (OrganismsInfo i in foundList)
        {
            foreach (DefenderInfoData z in defenders)
            {
                if (z.id == i.Id)
                {
                    Targets.Add(i);
                }
            }
        }
        return Targets;
    }

    /// <summary>
    /// Cleans the battle field.
    /// </summary>
    public void CleanBattleField()
    {
        // Both dictionaries must be non-null, since they are iterated without a check. Entries
        // whose objects are already destroyed compare equal to null in Unity and are skipped.
        foreach (PVZ_organisms_ctrl p in this.assailantsListDict.Values)
        {
            if (p != null)
            {
                UnityEngine.Object.Destroy(p.gameObject);
            }
        }
        foreach (PVZ_organisms_ctrl p in this.defendersListDict.Values)
        {
            if (p != null)
            {
                UnityEngine.Object.Destroy(p.gameObject);
            }
        }
    }

    //创建品阶图片
    public void CreateQualityEffect(UnityEngine.GameObject orgModelRoot, OrganismsInfo Orginfo)
    {
        // Convenience overload that takes the quality id and base info from the organism record.
        CreateQualityEffect(orgModelRoot, Orginfo.QualityId, Orginfo.GetOrganismBaseInfo());
    }

    public void CreateQualityEffect(UnityEngine.GameObject orgModelRoot, int qualityID, OrganismsBaseInfo orgBaseInfo)
    {
        GameObject effect = null;
        // Quality below 3 gets no effect. The tiers are: 3–4 use tier 1, 5–7 tier 2, 8–10 tier 3,
        // 11–12 tier 4, and 13 or higher tier 5; for example, quality 9 loads the tier 3 effect.
        if (qualityID < 3)
        {
            return;
        }
        else if (qualityID < 5)
        {
            effect = (ResourceManager.LoadResource("PVZ/Effect/quality/1/1") as GameObject);
        }
        else if (qualityID < 8)
        {
            effect = (ResourceManager.LoadResource("PVZ/Effect/quality/2/2") as GameObject);
        }
        else if (qualityID < 11)
        {
            effect = (ResourceManager.LoadResource("PVZ/Effect/quality/3/3") as GameObject);
        }
        else if (qualityID < 13)
        {
            effect = (ResourceManager.LoadResource("PVZ/Effect/quality/4/4") as GameObject);
        }//黑钻级以上
        else
        {
            effect = (ResourceManager.LoadResource("PVZ/Effect/quality/5/5") as GameObject);
        }


        if (effect != null)
        {
            // The effect is placed at z −50 under the model root. Organisms of height 1 keep unit
            // scale, and any other height is enlarged by 1.5 in x and y.
            effect.transform.parent = orgModelRoot.transform;
            effect.transform.localPosition = new Vector3(0, 0, -50);
            if (orgBaseInfo.OrgHeight == 1)
            {
                effect.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                effect.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            }

        }
    }

    public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl OrgCtrl,string text, bool isFear)
    {
        // Delegates to the battle window control, so the window must already have been opened
        // through OpenBattleWindow.
        return this.battleContrl.CreateHitText(OrgCtrl, text,isFear);
    }

    
}
