/*
 * Holds the player's account data in a chain of classes: level_Info, then VIP_Info, then
 * PlayerBaseInfo, then PlayerInfo, each adding fields. Most setters store a value only when it
 * differs and then raise OnPlayerInfoChange with an event kind, so listeners refresh only what
 * changed. Level, current experience and exploit treat their first assignment specially, so
 * initial loading does not trigger level-up or inventory side effects. Timers are stored as
 * remaining seconds together with the Time.realtimeSinceStartup moment they were received, and
 * expiry is judged against that clock.
 */
using System;
using UnityEngine;

public class PlayerDataClass
{
    /// <summary>
    /// Basic public profile, inheriting the level and VIP fields.
    /// </summary>
    public class PlayerBaseInfo : VIP_Info
    {
        /// <summary>
        /// player_ID==是否开启VIP
        /// </summary>
        public int player_ID;
        public String name;
        public int head_id;
        public int rank;
        public double win_rate;

        /// <summary>
        /// Write-only: copies the incoming value into a shared static flag, where 1 gives true and
        /// any other value gives false.
        /// </summary>
        public int showVip
        {
            set
            {
                Debug.LogWarning("showVip-----------------" + value);
                if (value == 1)
                {
                    AppleGenuineManager.isShowVIP = true;
                }
                else
                {
                    AppleGenuineManager.isShowVIP = false;
                }
            }
        }

        /// <summary>
        /// Write-only, like showVip: 1 sets the shared static flag to true, and anything else sets
        /// it to false.
        /// </summary>
        public int isGenuine
        {
            set
            {
                Debug.LogWarning("isGenuine-----------------" + value);
                if (value == 1)
                {
                    AppleGenuineManager.isAppleGenuine = true;
                }
                else
                {
                    AppleGenuineManager.isAppleGenuine = false;
                }
            }
        }

        /// <summary>
        /// Copies only these profile fields into this object and returns it. VIP_level and level go
        /// through their setters, so they can raise change events or apply the level hunt-count
        /// rule.
        /// </summary>
        public PlayerBaseInfo Copy(PlayerBaseInfo playerBaseInfo)
        {
            player_ID = playerBaseInfo.player_ID;
            name = playerBaseInfo.name;
            head_id = playerBaseInfo.head_id;
            VIP_level = playerBaseInfo.VIP_level;
            rank = playerBaseInfo.rank;
            level = playerBaseInfo.level;
            win_rate = playerBaseInfo.win_rate; 
            return this;
        }
    }

    /// <summary>
    /// Full data for the local player, adding currencies, counters and timers on top of the
    /// profile.
    /// </summary>
    public class PlayerInfo : PlayerBaseInfo
    {
        public int has_dial_act;//如果==1  可以进行命运转盘
        private int RMB_Count;
        public int is_new;

        //邀请者数量
        public int invite_amount;
        //被邀请者数量
        public int user_invite_num;
        //最大邀请人数限制
        public int max_invite_num;

        //命运的key
        public string lottery_key;
        public string banner_url;
        public string banner;

        /// <summary>
        /// 自己参与活动的状态
        /// </summary>
        public int serverbattle_status;
        
        /// <summary>
        /// 邀请码
        /// </summary>
        public string invite_code;

        public string server_name;

        /// <summary>
        /// 对暂停时间非敏感的倒计时时间戳
        /// 以前会在倒计时里存类似afflictionTimeStamp的值
        /// 但是有暂停游戏以及checktime代码的时候会被影响
        /// 所以这两个时间点都使用 Time.realtimeSinceStartup
        /// </summary>
        private float mcTimeStamp;

        /// <summary>
        /// Remaining month-card seconds as received, paired with mcTimeStamp.
        /// </summary>
        private int monthCardLeftTime;

        public int liquan;

        public firstPay fristpay;

        //连续胜利次数
        public int con_win;

        //分身的在背包中位置
        public int open_cave_grid;

        public int vaward;

        /// <summary>
        /// Lets the exploit setter skip its first assignment.
        /// </summary>
        private bool setExploitFirst = true;
        
        /// <summary>
        /// Setting this also records the current real time. If 3600 is set at realtime 100,
        /// PlayerMonthCardTimeOut returns true once realtime reaches 3700.
        /// </summary>
        public int mc_rtime {
            get {
                return monthCardLeftTime;
            }
            set {
                mcTimeStamp = Time.realtimeSinceStartup;
                monthCardLeftTime = value;
            }
        }

        public bool PlayerMonthCardTimeOut() {
            if (Time.realtimeSinceStartup >= monthCardLeftTime + mcTimeStamp) {
                return true;
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// Not stored here: reads and writes the amount of warehouse tool 850, returning 0 if that
        /// tool is absent. The first assignment is ignored. Later ones add the tool with the given
        /// amount if it is missing, or overwrite its amount.
        /// </summary>
        public int exploit
        {
            get
            {
                MyToolInfo myTool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(850);
                if(myTool == null)
                {
                    return 0;
                }
                return myTool.ToolAmount;
            }
            set
            {
                if(setExploitFirst)
                {
                    setExploitFirst = false;
                    return;
                }
                MyToolInfo myTool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(850);
                if (myTool == null)
                {
                    GameManager.GetInstance().WareHouseManager.AddTool(850, value);
                }
                else
                {
                    myTool.ToolAmount = value;
                }
            }
        }

        private int _honour;
        /// <summary>
        /// Like the RMB, gold and hunt counters below, this raises its own event kind only when the
        /// value changes, so repeated identical updates stay silent.
        /// </summary>
        public int honour
        {
            get
            {
                return _honour;
            }
            set
            {
                if (value != _honour)
                {
                    _honour = value;
                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(this, PlayerEventEnum.HonourChange);
                    }
                }
            }
        }

        public int RMB_count
        {
            get
            {
                return RMB_Count;
            }
            set
            {
                if (value != RMB_Count)
                {
                    RMB_Count = value;
                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(this, PlayerEventEnum.RMBChange);
                    }
                }
            }
        }

        private decimal gold_Count;

        public decimal gold_count
        {
            get
            {
                return gold_Count;
            }
            set
            {
                if (value != gold_Count)
                {
                    gold_Count = value;
                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(this, PlayerEventEnum.MoneyChange);
                    }
                }
            }
        }

        private int huntcount;
        public int hunt_count
        {
            get { return huntcount; } 
            set {
                if (value != huntcount) {
                    huntcount = value;
                    if (OnPlayerInfoChange != null) {
                        OnPlayerInfoChange(this, PlayerEventEnum.HuntChange);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base class holding the change delegate that every derived setter raises through.
    /// </summary>
    public class level_Info : NetExcepitonData
    {
        /// <summary>
        /// Listeners receive the global player info from PlayerManager in most setters here, not
        /// necessarily this instance.
        /// </summary>
        public OnPlayerInfoChangeDelegate OnPlayerInfoChange;
        private decimal currentExp;
        private decimal _level_upexp;
        private int _level;

        //猎杀次数是随等级提升的，第一次设置等级时不加成猎杀次数
        private bool isFirstSetLevel = true;


        /// <summary>
        /// The first assignment is only stored. A later change adds the difference in MaxHuntTimes
        /// between the old and new level to hunt_count. For example, moving from a level allowing 5
        /// hunts to one allowing 6 adds 1 through the hunt_count setter, which may raise
        /// HuntChange.
        /// </summary>
        public int level
        {
            get
            {
                return _level;
            }
            set
            {
                if (isFirstSetLevel)
                {
                    isFirstSetLevel = false;
                    _level = value;
                    return;
                }
                if (value != _level)
                {
                    UserGradeInfo userGradeInfo1 = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(_level);
                    int huntCount1 = userGradeInfo1.MaxHuntTimes;
                    _level = value;
                    UserGradeInfo userGradeInfo2 = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(_level);
                    GameManager.GetInstance().PlayerManager.playerInfo.hunt_count = GameManager.GetInstance().PlayerManager.playerInfo.hunt_count + (userGradeInfo2.MaxHuntTimes - huntCount1);

                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.LevelChange);
                    }
                }
            }
        }
        /// <summary>
        /// Lets the first current_exp assignment be stored without level-up checks.
        /// </summary>
        private bool firstSet = true;
        /// <summary>
        ///  玩家当前经验
        /// </summary>
        public decimal current_exp
        {
            get
            {
                return currentExp;
            }
            set
            {
                if (firstSet)
                {
                    firstSet = false;
                    currentExp = value;
                    return;
                }
                // If the new value reaches the current level's MaxExp, level rises by one (running
                // the level setter) and level_upexp becomes the next level's MaxExp. Both branches
                // keep the full value as current experience. With MaxExp 100, setting 120 gives
                // one level up and current 120.
                if (value != currentExp)
                {
                    UserGradeInfo userGradeInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(level);
                    decimal left = 0;
                    if (value >= (decimal)userGradeInfo.MaxExp)
                    {
                        left = value;
                        Debug.LogError("value::" + value + "  leftExp:::" + left + "  userGradeInfo.MaxExp:: " + userGradeInfo.MaxExp);
                        level++;
                        userGradeInfo = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(level);
                        level_upexp = (decimal)userGradeInfo.MaxExp;
                    }
                    else
                    {
                        left = value;
                        Debug.LogError("add left........." + left);
                    }
                    currentExp = left;

                    Debug.LogError("currentExp::" + currentExp);
                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.ExpProcessBarChange);
                    }
                }
            }
        }

        /// <summary>
        ///  升级所需的经验值
        /// </summary>
        public decimal level_upexp
        {
            get
            {
                return _level_upexp;
            }
            // Raises the same experience-bar event as current_exp when the threshold changes.
            set
            {
                if (_level_upexp != value)
                {
                    _level_upexp = value;

                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.ExpProcessBarChange);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Adds VIP level, experience and expiry to the level data.
    /// </summary>
    public class VIP_Info : level_Info
    {
        /// <summary>
        /// Absolute realtimeSinceStartup at which the VIP period ends, derived from VIP_endtime.
        /// </summary>
        private float TimeOutSeconds;

        private int vipEndTime;
        private int vipLevel;
        private decimal vipExp;
        public decimal VIP_upexp;


        /// <summary>
        /// VIP等级
        /// </summary>
        public int VIP_level
        {
            get
            {
                return vipLevel;
            }
            set
            {
                if (value != vipLevel)
                {
                    vipLevel = value;

                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.VipInfoChange);
                    }
                }
            }
        }



        /// <summary>
        /// Vip过期时间(秒)
        /// </summary>
        public int VIP_endtime
        {
            get
            {
                return vipEndTime;
            }
            // Treats the value as seconds remaining. Setting 60 at realtime 10 makes the deadline
            // 70.
            set
            {
                if (value != vipEndTime)
                {
                    vipEndTime = value;
                    TimeOutSeconds = Time.realtimeSinceStartup + vipEndTime;
                    if (OnPlayerInfoChange != null)
                    {
                        Debug.LogError("------------OnPlayerInfoChange-------------");
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.VipInfoChange);
                    }
                    else
                        Debug.LogError("---------------------OnPlayerInfoChange is null");
                }
            }
        }


        /// <summary>
        /// Vip经验
        /// </summary>
        public decimal VIP_exp
        {
            get
            {
                return vipExp;
            }
            set
            {
                if (value != vipExp)
                {
                    vipExp = value;

                    if (OnPlayerInfoChange != null)
                    {
                        OnPlayerInfoChange(GameManager.GetInstance().PlayerManager.playerInfo, PlayerEventEnum.VipInfoChange);
                    }
                }
            }
        }

        /// <summary>
        /// Stays false until real time passes the deadline by 0.0001 s. With a deadline of 70, it
        /// returns false at 69.9 and true at 70.1.
        /// </summary>
        public bool VipIsTimeOut()
        {
            if (Time.realtimeSinceStartup - TimeOutSeconds < 0.0001f)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Two first-purchase flags, each an int as received from the server.
    /// </summary>
    public class firstPay : NetExcepitonData
    {
        public int has_award_frist;
        public int has_get_double;
    }

   

    /// <summary>
    /// Data for a new player, carrying the list of organisms the player starts with.
    /// </summary>
    public class NewPlayerNetData : NetExcepitonData
    {
               
        public System.Collections.Generic.List<ChangeOrganismInfo> organisms;

        

    }
}
