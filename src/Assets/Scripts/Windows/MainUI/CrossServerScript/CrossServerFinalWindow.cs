/*
 * Knockout bracket screen for the cross-server final, which also holds the network calls its
 * sub-windows use. InitFinalWindow stores the control and data, then InitUI builds the screen. It
 * starts the champion animation, fills names, and enables one node button per group by its 1-based
 * index. It also colors the two bracket lines of each decided group and shows the first user with
 * win4 equal to 1 as champion. Requests go through RequestFinalData, which queues a net node with
 * success and error callbacks. Replies reach Event_NetMessage, matched by protocol id and
 * description, and CommonNetDataHandle parses them from JSON into the success callback.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;
using System;

public class CrossServerFinalWindow : NGUI_windowBase
{
    /// <summary>
    /// Owner used to close this screen, open the rule window and reopen the cross-server view after
    /// a replayed battle.
    /// </summary>
    CrossServerControl crossServerControl;

    /// <summary>
    /// Indexed by position in finalData.users, so it needs at least as many labels as there are
    /// users.
    /// </summary>
    public UILabel[] nameGroup;
    /// <summary>
    /// Indexed by group index minus 1, sharing that slot with lineGroup1 and lineGroup2.
    /// </summary>
    public CrossServerFinalNodeButton[] nodeGroup;

    public UILabel lastTime;
    public UILabel guessLabel;

    public UISprite championFace;
    public UILabel championName;
    public UILabel championServer;
    public UILabel VipLabel;

    public CrossServerFinalData finalData;

    /// <summary>
    /// lineGroup1 gets the win color when user_a won a group, and lineGroup2 when the other user
    /// did.
    /// </summary>
    public UISlicedSprite[] lineGroup1;
    public UISlicedSprite[] lineGroup2;

    public UISlicedSprite serverGroup;

    public UISlicedSprite finalLine;

    /// <summary>
    /// Win and fail colors mark decided groups. championColor overrides both on every line of a
    /// group the champion played in.
    /// </summary>
    Color32 winColor = new Color32(255, 102, 0, 255);
    Color32 failColor = new Color32(0, 228, 255, 255);
    Color32 championColor = new Color32(255, 233, 50, 255);

    public BoneAnimation guanJun1;
    public BoneAnimation guanJun2;
    public BoneAnimation guanJun3;
    public BoneAnimation guanJun4;

    [HideInInspector]
    public int CurrentGuessType;

    //====================================================================================
    //=================================   Init   ==============================

    public void InitFinalWindow(CrossServerFinalData finalData, CrossServerControl crossServerControl)
    {
        this.crossServerControl = crossServerControl;
        this.finalData = finalData;
        InitUI();

    }

    /// <summary>
    /// Starts the four champion animations 0.2 seconds apart, passing 0 to 3 to Play.
    /// </summary>
    IEnumerator GuanJun()
    {
        guanJun1.Play(0);
        yield return new WaitForSeconds(0.2f);
        guanJun2.Play(1);
        yield return new WaitForSeconds(0.2f);
        guanJun3.Play(2);
        yield return new WaitForSeconds(0.2f);
        guanJun4.Play(3);
    }

    private void InitUI()
    {

        // Started before the null check, so the animation plays even when no data arrived.
        StartCoroutine("GuanJun");

        if (finalData == null)
        {
            print("Error------------->>Group Null Error!");
            return;
        }

        lastTime.text = finalData.next_stime;
        guessLabel.text = finalData.my_guess;
        // nodebutton


        foreach (CrossServerFinalNodeButton node in nodeGroup)
        {
            node.gameObject.SetActive(false);
        }

        for (int i = 0; i < finalData.users.Count; i++)
        {

            nameGroup[i].text = finalData.users[i].sname + " " + finalData.users[i].nickname;


        }

        for (int i = 0; i < finalData.groups.Count; i++)
        {
            // index is 1-based: a group with index 3 drives nodeGroup[2], lineGroup1[2] and
            // lineGroup2[2]. An index below 1 or past the array ends throws.
            int id = finalData.groups[i].index;
            nodeGroup[id - 1].gameObject.SetActive(true);
            nodeGroup[id - 1].InitFinalNodeButton(finalData.groups[i]);

            // winner 0 means undecided and leaves both lines with their current color. Any nonzero
            // winner that is not user_a counts as a win for the other side.
            if (finalData.groups[i].winner != 0)
            {
                if (finalData.groups[i].winner == finalData.groups[i].user_a)
                {
                    lineGroup1[id - 1].color = winColor;
                    lineGroup2[id - 1].color = failColor;
                }
                else
                {
                    lineGroup2[id - 1].color = winColor;
                    lineGroup1[id - 1].color = failColor;

                }
            }

        }


        //=====================

        championFace.gameObject.SetActive(false);
        // Cleared first so the champion fields stay empty when no user has win4 equal to 1.
        championName.text = string.Empty;
        championServer.text = string.Empty;

        // Only the first user with win4 equal to 1 is used; the loop breaks after it.
        for (int i = 0; i < finalData.users.Count; i++)
        {
            if (finalData.users[i].win4 == 1)
            {
                championFace.gameObject.SetActive(true);

                if (finalData.users[i].VipIsTimeOut())
                {
                    VipLabel.gameObject.SetActive(false);
                }
                else
                {
                    VipLabel.gameObject.SetActive(true);
                    VipLabel.text = "VIP" + finalData.users[i].vip_grade;
                }
                
                // Faces given as a web path are cut to the file name without .jpg, e.g. a path
                // ending in /7.jpg becomes 7. Other values are used as sprite names directly.
                if (finalData.users[i].fid.Contains("http"))
                {
                    int pos = finalData.users[i].fid.LastIndexOf("/");
                    championFace.spriteName = finalData.users[i].fid.Substring(pos + 1).Replace(".jpg", string.Empty);
                }
                else
                {
                    championFace.spriteName = finalData.users[i].fid;
                }
                
                championName.text = finalData.users[i].nickname;
                championServer.text = finalData.users[i].sname;
                // Runs after the group loop above, because it overwrites the win and fail colors
                // on the champion's lines.
                InitChampionLine(finalData, finalData.users[i].new_id);
                break;
            }
        }

        // group values outside 1 to 3 leave the server group sprite unchanged.
        switch (finalData.group)
        {
            case 1:
                serverGroup.spriteName = "019";
                break;
            case 2:
                serverGroup.spriteName = "017";
                break;
            case 3:
                serverGroup.spriteName = "018";
                break;
        }



    }

    /// <summary>
    /// For each group that contains championID, colors lineGroup1 when the champion is user_a and
    /// lineGroup2 when they are user_b. finalLine is colored even when no group matched.
    /// </summary>
    private void InitChampionLine(CrossServerFinalData finalData, int championID)
    {
        for (int i = 0; i < finalData.groups.Count; i++)
        {
            if (finalData.groups[i].user_a == championID)
            {
                int uId = finalData.groups[i].index;
                lineGroup1[uId - 1].color = championColor;
            }
            else if (finalData.groups[i].user_b == championID)
            {
                int uId = finalData.groups[i].index;
                lineGroup2[uId - 1].color = championColor;
            }
        }

        finalLine.color = championColor;
    }

    //==================================================================================
    //=================================   Btn   =================================
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonBack")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            crossServerControl.CloseWindow();
        }
        else if (gameObjName == "ButtonRule")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            crossServerControl.OpenCrossServerRuleWindow(CrossServerRuleWindow.CrossServerRuleType.FinalRule);
        }
        else if (gameObjName == "ButtonGuessReward")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            OpenGuessRewardWindow();
        }
        else if (gameObjName == "ButtonRankReward")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            OpenFinalRankRewardWindow();
        }
        else if (gameObjName == "ButtonExploitStore")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            ShopWindowControl shopWindowControl = (ShopWindowControl)GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>();
            shopWindowControl.OpenExploitShopWindow(ShopWindowControl.OpenShopWindowPlace.FromCrossServer);
        }

    }
    //===================================================================================
    //===================================   Net   ==================================
    private void RequestFinalData(string interfaceName, string des, int requestId, Hashtable hash, Action<object> OnGetBattleDataSucessEvent, Action<object> OnGetBattleDataFailEvent)
    {

        // Builds the request URL from the network manager's server path and the interface name. A
        // null hash is replaced by a new one, while a caller's hash is changed in place by adding
        // the session cookie.
        string interfacePath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/" + interfaceName;
        if (hash == null)
        {
            hash = new Hashtable();
        }
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        // Clears the pending node list before queuing this request, then starts processing the
        // list.
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(des, requestId, interfacePath, hash);
        // Callbacks stored on the node are later invoked by CommonNetDataHandle, with the parsed
        // object on success or null on error.
        netNode.onLoadRequestError = OnGetBattleDataFailEvent;
        netNode.onLoadRequestFinish = OnGetBattleDataSucessEvent;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();


    }

    public void OpenGuessWindow(int groupId)
    {
        Debug.Log("Send::" + groupId);

        // Set before the request is sent, so it already holds this group id when the reply opens
        // the guess window.
        CrossServerGuessWindow.CurrentGuessGroupID = groupId;

        Hashtable hash = new Hashtable();
        hash.Add("gid", groupId);

        // This description must match the one tested in Event_NetMessage, because routing checks
        // both the protocol id and the description.
        RequestFinalData("GroupInfo", "CrossServerFinal_GuessGroupInfo", (int)net_protocal.ID_GET_SERBATTDLE_NOTLOGIN_BATTLE_LOG, hash,
            (object obj) =>
            {
                CrossServerGuessGroupInfo data = obj as CrossServerGuessGroupInfo;
                CrossServerGuessWindow guessWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerGuessWindow>("CrossServerGuessWindow");
                guessWindow.InitGuessWindow(data);
                guessWindow.SetFatherWindow(this);
            }
            , null);

    }


    private void OpenFinalRankRewardWindow()
    {

        RequestFinalData("KnockOutReward", "CrossServer_FinalRankReward", (int)net_protocal.ID_GET_SERBATTDLE_FINAL_RANK_REWARD, null, (object obj) =>
        {
            CrossServerFinalRankRewardData datas = obj as CrossServerFinalRankRewardData;
            CrossServerFinalRankRewardWindow finalRankWindow = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerFinalRankRewardWindow>("CrossServerWindowRankReward");
            finalRankWindow.InitFinalRankRewardWindow(datas);
        }, null);

    }

    public void OpenGuessRewardWindow()
    {
        RequestFinalData("AllGuess", "allGuess", (int)net_protocal.ID_GET_SERBATTDLE_FINAL_GUESS_LIST, null, (object obj) =>
        {
            CrossServerFinalAllGuessInfo data = obj as CrossServerFinalAllGuessInfo;
            CrossServerFinalGuessRewardWindow finalGuessReward = GameManager.GetInstance().NGUIManager.OpenWindow<CrossServerFinalGuessRewardWindow>("CrossServerFinalGuessRewardWindow");
            finalGuessReward.SetFatherWindow(this);
            finalGuessReward.InitGuessRewardWindow(data);
        }, null);
    }

    /// <summary>
    /// Sends the group id, the chosen player's new_id and the guess type. onGuessScuessEvent may be
    /// null and runs only when the reply is delivered as a success.
    /// </summary>
    public void RequestCrossServerFinalGuess(int groupId, int playerId, int guessType, Action onGuessScuessEvent)
    {

        Hashtable hash = new Hashtable();
        hash.Add("gid", groupId);
        hash.Add("new_id", playerId);
        hash.Add("type", guessType);

        RequestFinalData("GuessAward", "CrossServer_FinalGuessReward", (int)net_protocal.ID_GET_SERBATTDLE_FINAL_GUESS_AWARD, hash,
            (object obj) =>
            {
                if (onGuessScuessEvent != null)
                {
                    onGuessScuessEvent();
                }

            }, null);






    }


    /// <summary>
    /// Replays a final match through the battle manager, building its own URL and cookie instead of
    /// using RequestFinalData. When the battle starts this window hides itself. On quit, the
    /// control reopens the cross-server view and is handed the battle manager's clear handler.
    /// </summary>
    public void RequestFinalBattleReport(int groupId)
    {
        string interfacePath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/FightLog";
        Hashtable hash = new Hashtable();
        hash.Add("gid", groupId);
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        GameManager.GetInstance().BattleManager.StartBattleDirect(BattleType.SpanServerFinal, interfacePath, hash);
        GameManager.GetInstance().BattleManager.OnStartBattleEvent = (object obj) =>
        {
            HideWindow(true);
        };
        GameManager.GetInstance().BattleManager.OnQuitBattleEvent = (object e) =>
        {
            crossServerControl.RequestOpenCrossServer(GameManager.GetInstance().BattleManager.BattleClearEventHandle);
        };

    }

    /// <summary>
    /// A true result from CheckNetDataException counts as a usable reply: its text is parsed with
    /// LitJson into T and passed to onLoadRequestFinish. Otherwise onLoadRequestError receives
    /// null. Parsing is skipped when no finish callback is set.
    /// </summary>
    void CommonNetDataHandle<T>(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            if (netNode.onLoadRequestFinish != null)
            {
                T guessGroupInfo = LitJson.JsonMapper.ToObject<T>(netNode.netNode.text);
                netNode.onLoadRequestFinish(guessGroupInfo);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }

        }
    }


    /// <summary>
    /// Each branch pairs a protocol id with the description given in RequestFinalData and the type
    /// its callback casts to. Replies matching no branch get only the base handling.
    /// </summary>
    public override void Event_NetMessage(NetRequestNode netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        //--------cross server------------

        if (netNode.ID == (int)net_protocal.ID_GET_SERBATTDLE_NOTLOGIN_BATTLE_LOG && netNode.description == "CrossServerFinal_GuessGroupInfo")//从服务器拿数据
        {
            CommonNetDataHandle<CrossServerGuessGroupInfo>(netNode);

        }

        else if (netNode.ID == (int)net_protocal.ID_GET_SERBATTDLE_FINAL_GUESS_LIST && netNode.description == "allGuess")//从服务器拿数据
        {
            CommonNetDataHandle<CrossServerFinalAllGuessInfo>(netNode);
        }

        else if (netNode.ID == (int)net_protocal.ID_GET_SERBATTDLE_FINAL_RANK_REWARD && netNode.description == "CrossServer_FinalRankReward")//从服务器拿数据
        {
            CommonNetDataHandle<CrossServerFinalRankRewardData>(netNode);
        }

        //-----------------------------------
    }
}
