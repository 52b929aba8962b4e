/*
 * Keeps the player's state in one shared PlayerInfo object and fills it from server calls. Each
 * request is a NetRequestNode built from NetWorkManager's ServerPath plus a user endpoint name,
 * paired with a numeric ID, and carrying a hashtable that holds the cookie value.
 * ReceiveNetMessageHandle is hooked in Initialize and unhooked in Dispose. It matches each reply
 * by its ID and description pair, writes the parsed values into playerInfo, then invokes the
 * callback stored on the node. Initialize must run before any request or event registration,
 * because it creates playerInfo and attaches the handler; level limits need InitPlayerGardeInfo
 * first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Implements ManagerInterface and IDisposable; Dispose only undoes the network hook that
/// Initialize adds.
/// </summary>
public class PlayerManager : System.IDisposable, ManagerInterface {


    /// <summary>
    /// 是否需要重新获得钻石数量
    /// </summary>
    public bool IsNeedRefreshRMB;

    /// <summary>
    /// Written by ReceiveNetMessageHandle and handed to most callbacks. The PlayerInfo reply (ID
    /// 167) replaces the whole object, so a reference cached before that reply keeps the earlier
    /// instance.
    /// </summary>
    public PlayerDataClass.PlayerInfo playerInfo;

    /// <summary>
    /// 用户每个等级的信息配置
    /// </summary>
    private UserGradeInfoConfig userGradeInfoConfig;

    /// <summary>
    /// Every listed event kind adds the handler to the same OnPlayerInfoChange delegate on
    /// playerInfo, so the kind chosen does not narrow which changes reach it. playerInfo must
    /// already exist, so Initialize has to run first. Registering one handler twice adds it twice,
    /// and it then runs twice per change.
    /// </summary>
    public void RegisterEvent(PlayerEventEnum playerEventEnum, OnPlayerInfoChangeDelegate OnPlayerChangeEvent) {
        switch (playerEventEnum) {
            case PlayerEventEnum.MoneyChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.RMBChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.HuntChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.LevelChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.HonourChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.ExpProcessBarChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.ChallengeBarChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.VipInfoChange:
                playerInfo.OnPlayerInfoChange += OnPlayerChangeEvent;
                break;
            // Kinds not listed above subscribe nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// 提交增加挑战次数的请求
    /// </summary>
    /// <param name="OnFinishAddChallengeTimes"></param>
    public void RequestAddChallegeTimes(Action<System.Object> OnFinishAddChallengeTimes) {
        return;

    }

    /// <summary>
    /// Loads the level table that GetUserGradeLimitInfoByLevel reads; it must run before that
    /// lookup.
    /// </summary>
    public void InitPlayerGardeInfo() {
        LoadUserGradeInfo();
    }


    /// <summary>
    /// Mirrors RegisterEvent: each listed kind removes from the same delegate, so any listed kind
    /// unsubscribes a handler whatever kind it was added under. Removing a handler that is not
    /// subscribed leaves the delegate unchanged, and one removal drops only one of two duplicate
    /// subscriptions.
    /// </summary>
    public void UnRegisterEvent(PlayerEventEnum playerEventEnum, OnPlayerInfoChangeDelegate OnPlayerChangeEvent) {
        switch (playerEventEnum) {
            case PlayerEventEnum.MoneyChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.RMBChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.HuntChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.LevelChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.HonourChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.ExpProcessBarChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.ChallengeBarChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            case PlayerEventEnum.VipInfoChange:
                playerInfo.OnPlayerInfoChange -= OnPlayerChangeEvent;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Creates a fresh PlayerInfo and hooks the receive handler. Calling it again replaces
    /// playerInfo, so handlers attached to the old object through RegisterEvent are not carried
    /// over.
    /// </summary>
    public void Initialize() {
        playerInfo = new PlayerDataClass.PlayerInfo();
        Debug.LogWarning("first .............................");
        // From here on, each reply that NetWorkManager dispatches through this event reaches
        // ReceiveNetMessageHandle, which filters it by ID and description.
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(new netMessageHandle(this.ReceiveNetMessageHandle));
    }
    /// <summary>
    /// 初始化读取用户等级配置信息
    /// </summary>
    private void LoadUserGradeInfo() {
        // Creates the config once; later calls reuse the same instance and only call LoadConfig on
        // it again.
        if (userGradeInfoConfig == null) {
            userGradeInfoConfig = new UserGradeInfoConfig();
        }
        userGradeInfoConfig.LoadConfig();
    }

    /// <summary>
    /// The new delegate wraps the same method on the same instance, and C# delegates with equal
    /// target and method compare equal. It therefore matches the one passed in Initialize.
    /// </summary>
    public void Dispose() {
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(new netMessageHandle(this.ReceiveNetMessageHandle));
    }

    /// <summary>
    /// Builds the node without sending it. The caller sets onLoadRequestFinish if it wants a result
    /// and sends the node, for example through SendRequestSameTime. The reply (ID 167, description
    /// PlayerInfo) becomes a whole new playerInfo.
    /// </summary>
    public NetRequestNode CreateGetPlayerAllInfoRequestNode() {
        string commandStr = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/user/PlayerInfo";
        Hashtable paramHash = new Hashtable();
        paramHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("PlayerInfo", 167, commandStr, paramHash);
        return node;
    }

    /// <summary>
    /// Calls CleanNetNodeList, adds the given nodes and starts the list with the full-screen
    /// loading turned off. Null entries are skipped, and an empty list still clears and begins.
    /// </summary>
    public void SendRequestSameTime(List<NetRequestNode> nodeList) {
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        foreach (NetRequestNode node in nodeList) {
            if (node != null) {
                GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
            }
        }
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// This builder and the two below only create nodes; callers attach callbacks and send them.
    /// Each reuses the ID and description its handler branch checks. MCRtime uses 170, and its
    /// finish callback receives the mc_rtime int rather than playerInfo.
    /// </summary>
    public NetRequestNode GetMonthCardLeftTimeNetRequest() {
        Hashtable paramHash = new Hashtable();
        return CreateNetRequest("MCRtime", 170, paramHash);
    }

    /// <summary>
    /// Same name and ID (152) as SendPlayerFirstPay, so both are handled by one branch that copies
    /// the two first-pay flags.
    /// </summary>
    public NetRequestNode GetFirstPayNetRequest() {
        Hashtable paramHash1 = new Hashtable();
        return CreateNetRequest("FirstPay", 152, paramHash1);
    }

    /// <summary>
    /// Same name and ID (154) as SendPlayerRMB; the reply updates RMB_count.
    /// </summary>
    public NetRequestNode GetRMBNetRequest() {
        Hashtable paramHash2 = new Hashtable();
        return CreateNetRequest("RMB", 154, paramHash2);
    }

    /// <summary>
    /// The endpoint name serves both as the URL suffix and as the node description that the handler
    /// compares. For example, "RMB" gives ServerPath + "/pvz/index.php/user/RMB" and matches the
    /// branch for ID 154. The cookie is added into the caller's hashtable; Hashtable.Add throws if
    /// that key is already there, so pass a hashtable without it.
    /// </summary>
    private NetRequestNode CreateNetRequest(string Interface, int id, Hashtable hash) {
        string commandStr = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/user/" + Interface;
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(Interface, id, commandStr, hash);
        return node;
    }



    /// <summary>
    /// Builds the node the same way CreateNetRequest does and attaches the success callback. It
    /// then sends the node on its own: CleanNetNodeList runs before the node is added, so the list
    /// holds just this request. No error callback is set here.
    /// </summary>
    private void PlayerMangaerDataRequest(string Interface, int id, Hashtable hash, Action<System.Object> PlayerManagerRequestEvents_OK) {
        string commandStr = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/user/" + Interface;
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode(Interface, id, commandStr, hash);
        node.onLoadRequestFinish = PlayerManagerRequestEvents_OK;
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// Each Send wrapper pairs an endpoint name with the ID its handler branch expects and sends at
    /// once. The callback fires only after the data check passes and the matching playerInfo field
    /// is set, and it receives playerInfo unless that branch says otherwise.
    /// </summary>
    public void SendPlayerLevelRequest(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("Level", 150, paramHash, events_OK);
    }
    public void SendPlayerGoldRequest(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("Gold", 151, paramHash, events_OK);
    }
    public void SendPlayerFirstPay(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("FirstPay", 152, paramHash, events_OK);
    }
    public void SendPlayerHasActivity(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("HasActivity", 153, paramHash, events_OK);
    }
    public void SendPlayerRMB(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("RMB", 154, paramHash, events_OK);
    }
    public void SendIsNewPlayer(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("IsNewPlayer", 155, paramHash, events_OK);
    }

    public void SendInviteOther(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("InviteOther", 156, paramHash, events_OK);
    }
    public void SendUsedInviteNum(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("UsedInviteNum", 157, paramHash, events_OK);
    }
    public void SendVIPInfo(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("VIPInfo", 158, paramHash, events_OK);
    }
    public void SendLotteryKey(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("LotteryKey", 159, paramHash, events_OK);
    }
    public void SendServerBattleStatus(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("ServerBattleStatus", 160, paramHash, events_OK);
    }
    public void SendHuntCount(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("HuntCount", 161, paramHash, events_OK);
    }
    public void SendExploit(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("Exploit", 162, paramHash, events_OK);
    }
    public void SendLiQuan(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("LiQuan", 163, paramHash, events_OK);
    }
    /// <summary>
    /// Sends "RemoveNew" (ID 164). Its callback receives a NewPlayerNetData parsed from the raw
    /// reply text, not playerInfo, and playerInfo is left unchanged.
    /// </summary>
    public void SendChangeIsNewPlayer(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("RemoveNew", 164, paramHash, events_OK);
    }
    /// <summary>
    /// After the callback runs, the VipAward branch finds the PlayerVipInforWindow object in the
    /// scene and re-initialises its VIP info.
    /// </summary>
    public void SendVipAward(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("VipAward", 165, paramHash, events_OK);
    }
    public void SendHonour(Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("Honour", 166, paramHash, events_OK);
    }

    /// <summary>
    /// The BuyNum reply (ID 168) is read as plain integer text and stored as hunt_count before the
    /// callback runs.
    /// </summary>
    public void SendAddHountCount(int count, int type, Action<System.Object> events_OK) {
        Hashtable paramHash = new Hashtable();
        PlayerMangaerDataRequest("BuyNum", 168, paramHash, events_OK);
    }


    /// <summary>
    /// Posts to the same BuyNum endpoint, but with description BuyChallengeTimes and ID 169, so its
    /// reply takes a different branch. That branch passes null to the success callback and, unlike
    /// most requests here, calls the failure callback when the data check fails. type is sent as
    /// the enum's integer value.
    /// </summary>
    public void BuyChallengeTimes(ChallengeTimesType challengeTimesType, int buyChallengeTimes, Action<System.Object> OnBuyChallengeTimesSucess, Action<System.Object> OnBuyChallengeTimesFail) {
        string commandStr = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/user/BuyNum";
        Hashtable paramHash = new Hashtable();
        paramHash.Add("type", (int)challengeTimesType);
        paramHash.Add("num", buyChallengeTimes);
        paramHash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("BuyChallengeTimes", 169, commandStr, paramHash);
        node.onLoadRequestError = OnBuyChallengeTimesFail;
        node.onLoadRequestFinish = OnBuyChallengeTimesSucess;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(node);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }


    /// <summary>
    /// Picks a branch by both ID and description, so a reply whose ID matches but whose description
    /// differs is ignored. Every branch first requires CheckNetDataException to return true. When
    /// it returns false, only the BuyChallengeTimes and MCRtime branches report through
    /// onLoadRequestError; the others invoke nothing.
    /// </summary>
    private void ReceiveNetMessageHandle(NetRequestNode node, net_state state) {
        if (node.ID == 150 && node.description == "Level") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Maps the formatted result onto level_Info and copies its three fields into the
                // existing playerInfo rather than replacing it, so RegisterEvent subscriptions
                // stay attached.
                PlayerDataClass.level_Info levelInfo = JsonMapper.ToObject<PlayerDataClass.level_Info>(node.FormatResultText);
                playerInfo.level = levelInfo.level;
                playerInfo.current_exp = levelInfo.current_exp;
                playerInfo.level_upexp = levelInfo.level_upexp;
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }

        else if (node.ID == 151 && node.description == "Gold") {

            // The key check is part of this condition, so a reply without gold_count skips the
            // callback entirely. The value may arrive as a JSON number or as a numeric string, and
            // both paths store a decimal.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true && node.JsonData.ContainsKey("gold_count")) {
                if (node.JsonData["gold_count"].Type == JSONValueType.Number) {
                    playerInfo.gold_count = (decimal)node.JsonData["gold_count"].Number;
                } else if (node.JsonData["gold_count"].Type == JSONValueType.String) {
                    playerInfo.gold_count = UnityUtilty.ConvertData<decimal>(node.JsonData["gold_count"].Str);
                }
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }

            }
        }

        else if (node.ID == 152 && node.description == "FirstPay") {
            Debug.LogError("FirstPay:::::::::::" + node.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Only the two first-pay flags are copied into the existing fristpay object; the
                // other fields of playerInfo are untouched.
                PlayerDataClass.firstPay fp = JsonMapper.ToObject<PlayerDataClass.firstPay>(node.FormatResultText);
                playerInfo.fristpay.has_award_frist = fp.has_award_frist;
                playerInfo.fristpay.has_get_double = fp.has_get_double;

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }
        else if (node.ID == 153 && node.description == "HasActivity") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // The body must be plain integer text: int.Parse throws FormatException on
                // anything else, such as a JSON object or an empty string. The same rule holds for
                // the IsNewPlayer, InviteOther, UsedInviteNum, Honour and BuyNum branches.
                playerInfo.has_dial_act = int.Parse(node.FormatResultText);

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }
        else if (node.ID == 154 && node.description == "RMB") {
            Debug.LogError("RMB:::::::::::" + node.netNode.text);
            // Like Gold, this branch needs RMB_count or the callback is skipped. Here the value is
            // an int: a numeric value is cast and a string is converted, so 12.7 would be stored
            // as 12.
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) && node.JsonData.ContainsKey("RMB_count")) {
                if (node.JsonData["RMB_count"].Type == JSONValueType.Number) {
                    playerInfo.RMB_count = (int)node.JsonData["RMB_count"].Number;
                } else if (node.JsonData["RMB_count"].Type == JSONValueType.String) {
                    playerInfo.RMB_count = UnityUtilty.ConvertData<int>(node.JsonData["RMB_count"].Str);
                }
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }

        else if (node.ID == 155 && node.description == "IsNewPlayer") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Stores the integer body as is_new before notifying the caller.
                playerInfo.is_new = int.Parse(node.FormatResultText);

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 156 && node.description == "InviteOther") {

            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Stores the integer body as invite_amount.
                playerInfo.invite_amount = int.Parse(node.FormatResultText);

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }
        else if (node.ID == 157 && node.description == "UsedInviteNum") {

            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Stores the integer body as user_invite_num.
                playerInfo.user_invite_num = int.Parse(node.FormatResultText);

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }

        else if (node.ID == 158 && node.description == "VIPInfo") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Copies level, end time, exp and upexp from VIP_Info into the existing
                // playerInfo.
                PlayerDataClass.VIP_Info vipInfo = JsonMapper.ToObject<PlayerDataClass.VIP_Info>(node.FormatResultText);
                playerInfo.VIP_level = vipInfo.VIP_level;
                playerInfo.VIP_endtime = vipInfo.VIP_endtime;
                playerInfo.VIP_exp = vipInfo.VIP_exp;
                playerInfo.VIP_upexp = vipInfo.VIP_upexp;


                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }

        else if (node.ID == 159 && node.description == "LotteryKey") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
            }
        } else if (node.ID == 160 && node.description == "ServerBattleStatus") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Unlike Gold and RMB, a missing key here keeps the previous serverbattle_status
                // and the callback still runs. HuntCount, Exploit, LiQuan and MCRtime follow the
                // same pattern.
                if (node.JsonData.ContainsKey("serverbattle_status")) {
                    if (node.JsonData["serverbattle_status"].Type == JSONValueType.Number) {
                        playerInfo.serverbattle_status = (int)node.JsonData["serverbattle_status"].Number;
                    } else if (node.JsonData["serverbattle_status"].Type == JSONValueType.String) {
                        playerInfo.serverbattle_status = UnityUtilty.ConvertData<int>(node.JsonData["serverbattle_status"].Str);
                    }
                }

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 161 && node.description == "HuntCount") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.JsonData.ContainsKey("hunt_count")) {
                    if (node.JsonData["hunt_count"].Type == JSONValueType.Number) {
                        // A numeric hunt_count is cast and a string one is converted; either way
                        // the result is an int.
                        playerInfo.hunt_count = (int)node.JsonData["hunt_count"].Number;
                    } else if (node.JsonData["hunt_count"].Type == JSONValueType.String) {
                        playerInfo.hunt_count = UnityUtilty.ConvertData<int>(node.JsonData["hunt_count"].Str);
                    }
                }

                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 162 && node.description == "Exploit") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.JsonData.ContainsKey("exploit")) {
                    if (node.JsonData["exploit"].Type == JSONValueType.Number) {
                        // Stores exploit from either a JSON number or a numeric string.
                        playerInfo.exploit = (int)node.JsonData["exploit"].Number;
                    } else if (node.JsonData["exploit"].Type == JSONValueType.String) {
                        playerInfo.exploit = UnityUtilty.ConvertData<int>(node.JsonData["exploit"].Str);
                    }
                }


                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 163 && node.description == "LiQuan") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.JsonData.ContainsKey("liquan")) {
                    if (node.JsonData["liquan"].Type == JSONValueType.Number) {
                        // Stores liquan from either a JSON number or a numeric string.
                        playerInfo.liquan = (int)node.JsonData["liquan"].Number;
                    } else if (node.JsonData["liquan"].Type == JSONValueType.String) {
                        playerInfo.liquan = UnityUtilty.ConvertData<int>(node.JsonData["liquan"].Str);
                    }
                }


                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 164 && node.description == "RemoveNew") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // Parses node.netNode.text, the raw reply, instead of FormatResultText, and hands
                // the parsed object to the callback.
                PlayerDataClass.NewPlayerNetData playerInfoData = JsonMapper.ToObject<PlayerDataClass.NewPlayerNetData>(node.netNode.text);


                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfoData);
                }
            }
        } else if (node.ID == 165 && node.description == "VipAward") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
                // GameObject.Find only returns active objects with that exact name. This line
                // therefore needs the PlayerVipInforWindow object to be active in the scene, or
                // GetComponent is called on null.
                GameObject.Find("PlayerVipInforWindow").GetComponent<PlayerVipInforWindow>().InitVipInfor();
            }
        } else if (node.ID == 166 && node.description == "Honour") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                playerInfo.honour = int.Parse(node.FormatResultText);
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        }

        else if (node.ID == 167 && node.description == "PlayerInfo") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (playerInfo == null) {
                    playerInfo = new PlayerDataClass.PlayerInfo();
                }
                // Deserialises a new object and assigns it to playerInfo, replacing the old
                // instance along with any OnPlayerInfoChange handlers attached to it.
                playerInfo = JsonMapper.ToObject<PlayerDataClass.PlayerInfo>(node.FormatResultText);
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 168 && node.description == "BuyNum") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                // The integer body of the BuyNum reply becomes the new hunt_count.
                playerInfo.hunt_count = int.Parse(node.FormatResultText);
                if (node.onLoadRequestFinish != null) {
                    node.onLoadRequestFinish(playerInfo);
                }
            }
        } else if (node.ID == 169 && node.description == "BuyChallengeTimes") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.onLoadRequestFinish != null) {
                    // Both outcomes pass null, so callers learn only success or failure, not a
                    // count.
                    node.onLoadRequestFinish(null);
                }
            } else {
                if (node.onLoadRequestError != null) {
                    node.onLoadRequestError(null);
                }
            }
        } else if (node.ID == 170 && node.description == "MCRtime") {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node) == true) {
                if (node.JsonData.ContainsKey("mc_rtime")) {
                    if (node.JsonData["mc_rtime"].Type == JSONValueType.Number) {
                        // A missing mc_rtime leaves the earlier value, and that earlier value is
                        // what the callback then receives.
                        playerInfo.mc_rtime = (int)node.JsonData["mc_rtime"].Number;
                    } else if (node.JsonData["mc_rtime"].Type == JSONValueType.String) {
                        playerInfo.mc_rtime = UnityUtilty.ConvertData<int>(node.JsonData["mc_rtime"].Str);
                    }
                }
                if (node.onLoadRequestFinish != null) {
                    // Passes the boxed int mc_rtime instead of playerInfo, so callers of
                    // GetMonthCardLeftTimeNetRequest must cast to int.
                    node.onLoadRequestFinish(playerInfo.mc_rtime);
                }
            } else {
                if (node.onLoadRequestError != null) {
                    node.onLoadRequestError(null);
                }
            }
        }
    }


    /// <summary>
    /// 通过等级获得用户的等级信息
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public UserGradeInfo GetUserGradeLimitInfoByLevel(int level) {
        // Passes the level straight to the config's Id lookup. InitPlayerGardeInfo must have run
        // first, or userGradeInfoConfig is still null here.
        return userGradeInfoConfig.GetUserGradeLimitInfoById(level);
    }
}
