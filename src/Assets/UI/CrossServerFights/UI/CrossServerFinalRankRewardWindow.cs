/*
 * Shows the knockout-rank reward track: five boxes whose index 0 to 4 matches the reward tiers 16,
 * 8, 4, 2 and 1. re_status 0 marks no box received, 16, 8, 4 and 2 mark the first one to four
 * boxes received, and 1 marks all five. my_rank 0 means nothing can be claimed. InitClickBoxState
 * selects the next claimable box, and Handle styles the button, marks, arrow and reward slots. A
 * claim calls GetReward; Event_NetMessage stores the reply's rank into re_status, then the
 * callback adds the selected tier's tools locally and redraws.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class CrossServerFinalRankRewardWindow : NGUI_windowBase
{

    #region binding

    /// <summary>
    /// Boxs, the reward list and the box buttons share the tier order 16, 8, 4, 2, 1. Each box
    /// needs a HaveReceived child.
    /// </summary>
    public GameObject[] Boxs = new GameObject[5];
    public UILabel MyRankLabel;
    public UILabel EndTimeLabel;
    public UILabel Label1;
    public UILabel Label2;
    public UILabel Label3;
    public UILabel Label4;
    public UILabel Label5;
    public UILabel AddMoney;
    public GameObject Tips;
    public GameObject arrow;
    /// <summary>
    /// RewardToolDate fills these slots by tool position, so a tier can show at most four tools.
    /// </summary>
    public GameObject[] RewardTool = new GameObject[4];
    public GameObject GetRewardButton;
    private int localre_status = -1;

    /// <summary>
    /// The same object passed to InitFinalRankRewardWindow. Event_NetMessage writes the new
    /// re_status into it after a claim.
    /// </summary>
    private CrossServerFinalRankRewardData finalRankReward;

    /// <summary>
    /// Name of the selected box button, or null. The claim callback maps it back to a reward index.
    /// </summary>
    private string boxname;
    #endregion

    private string GetClickBox()
    {
        return boxname;
    }

    private void SetClickBox(string name)
    {
        boxname = name;
    }

    /// <summary>
    /// Example: with re_status 16 and my_rank 5, ButtonBox08 is chosen because 5 &lt;= 8. When no
    /// branch matches, the previous selection stays and Handle shows it as not claimable.
    /// </summary>
    private void InitClickBoxState()
    {
        if (finalRankReward.my_rank == 0)
        {
            SetClickBox(null);
        }
        else if (finalRankReward.re_status == 0)
        {
            SetClickBox("ButtonBox16");
        }
        else if (finalRankReward.re_status == 16 && finalRankReward.my_rank <= 8)
        {
            SetClickBox("ButtonBox08");
        }
        else if (finalRankReward.re_status == 8 && finalRankReward.my_rank <= 4)
        {
            SetClickBox("ButtonBox04");
        }
        else if (finalRankReward.re_status == 4 && finalRankReward.my_rank <= 2)
        {
            SetClickBox("ButtonBox02");
        }
        else if (finalRankReward.re_status == 2 && finalRankReward.my_rank <= 1)
        {
            SetClickBox("ButtonBox01");
        }
    }

    /// <summary>
    /// Enables the claim button only when the selected box is exactly the next tier and my_rank
    /// reaches it. Any other selection, including a box already received, disables the collider. It
    /// then marks received boxes, moves the arrow and fills the slots with the next tier's tools.
    /// </summary>
    private void Handle(CrossServerFinalRankRewardData finalRankReward)
    {
        //按钮部分的样式

        if (finalRankReward.my_rank == 0)
        {
            arrow.SetActive(false);
            GetRewardButton.GetComponent<BoxCollider>().enabled = false;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "3";
        }
        else if (finalRankReward.re_status == 0 && GetClickBox() == "ButtonBox16")
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = true;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "2";
        }
        else if (finalRankReward.re_status == 16 && GetClickBox() == "ButtonBox08" && finalRankReward.my_rank <= 8)
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = true;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "2";
        }
        else if (finalRankReward.re_status == 8 && GetClickBox() == "ButtonBox04" && finalRankReward.my_rank <= 4)
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = true;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "2";
        }
        else if (finalRankReward.re_status == 4 && GetClickBox() == "ButtonBox02" && finalRankReward.my_rank <= 2)
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = true;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "2";
        }
        else if (finalRankReward.re_status == 2 && GetClickBox() == "ButtonBox01" && finalRankReward.my_rank <= 1)
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = true;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "2";
        }
        else
        {
            GetRewardButton.GetComponent<BoxCollider>().enabled = false;
            GetRewardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "3";
        }


        //样式刷新
        if (finalRankReward.re_status == 0)//可以领取攻16进度
        {
            if (finalRankReward.my_rank != 0)
            {
                arrow.SetActive(true);
            }


            RewardToolDate(0);
        }
        else if (finalRankReward.re_status == 16)//可以领取8 16
        {
            // For re_status 16 the arrow moves under Boxs[1] and only Boxs[0] is marked. Each
            // later value moves the arrow one box right and marks one more box.
            arrow.transform.localPosition = new Vector3(Boxs[1].transform.localPosition.x, arrow.transform.localPosition.y, arrow.transform.localPosition.z);

            Boxs[0].transform.FindChild("HaveReceived").gameObject.SetActive(true);

            RewardToolDate(1);
        }
        else if (finalRankReward.re_status == 8)//可以领取4 8 16
        {
            arrow.transform.localPosition = new Vector3(Boxs[2].transform.localPosition.x, arrow.transform.localPosition.y, arrow.transform.localPosition.z);

            RewardToolDate(2);

            for (int i = 0; i < 2; i++)
            {
                Boxs[i].transform.FindChild("HaveReceived").gameObject.SetActive(true);
            }
        }
        else if (finalRankReward.re_status == 4)//可以领取2 4 8 16
        {
            arrow.transform.localPosition = new Vector3(Boxs[3].transform.localPosition.x, arrow.transform.localPosition.y, arrow.transform.localPosition.z);

            RewardToolDate(3);

            for (int i = 0; i < 3; i++)
            {
                Boxs[i].transform.FindChild("HaveReceived").gameObject.SetActive(true);
            }
        }
        else if (finalRankReward.re_status == 2)//可以领取1 2 4 8 16
        {
            arrow.transform.localPosition = new Vector3(Boxs[4].transform.localPosition.x, arrow.transform.localPosition.y, arrow.transform.localPosition.z);

            RewardToolDate(4);

            for (int i = 0; i < 4; i++)
            {
                Boxs[i].transform.FindChild("HaveReceived").gameObject.SetActive(true);
            }
        }
        else if (finalRankReward.re_status == 1)//全部领取完毕
        {
            arrow.SetActive(false);

            for (int i = 0; i < 5; i++)
            {
                Boxs[i].transform.FindChild("HaveReceived").gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Must run before any button event, since every handler reads finalRankReward.
    /// </summary>
    public void InitFinalRankRewardWindow(CrossServerFinalRankRewardData finalRankReward)
    {
        this.finalRankReward = finalRankReward;

        Debug.Log("my_rank::" + finalRankReward.my_rank);
        Debug.Log("etime::" + finalRankReward.etime);
        Debug.Log("re_status::" + finalRankReward.re_status);

        localre_status = finalRankReward.re_status;

        // The rank and the end time are passed as the first argument of their language texts.
        MyRankLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward03", finalRankReward.my_rank.ToString(), null, null, null, null);
        EndTimeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward04", finalRankReward.etime, null, null, null, null);
        Label1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward05");
        Label2.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward06");
        Label3.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward07");
        Label4.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward08");
        Label5.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward09");
        AddMoney.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward02");

        // InitClickBoxState runs first because Handle compares against the selected box.
        InitClickBoxState();
        Handle(finalRankReward);
    }

    /// <summary>
    /// For each tool of reward[index], fills the matching slot with its ToolInfo, name, "X" plus
    /// amount, and icon.
    /// </summary>
    private void RewardToolDate(int index)
    {
        for (int i = 0; i < finalRankReward.reward[index].tools.Count; i++)
        {
            ToolInfo toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(finalRankReward.reward[index].tools[i].id);
            RewardTool[i].SetActive(true);
            RewardTool[i].GetComponent<CrossServerButtonRankReward>().CurrentToolinfo = toolInfo;
            RewardTool[i].transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = toolInfo.ToolName;
            RewardTool[i].transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = "X" + finalRankReward.reward[index].tools[i].amount;
            Texture2D tex = GameManager.GetInstance().ToolManager.GetIconByToolID(finalRankReward.reward[index].tools[i].id);
            RewardTool[i].transform.FindChild("ICO").gameObject.GetComponent<UITexture>().mainTexture = tex;
        }
    }

    /// <summary>
    /// 奖励加至仓库
    /// </summary>
    private void AddTool(int index)
    {
        // Adds every tool of reward[index] to the local warehouse. The server-side claim is made
        // by GetReward, not here.
        for (int i = 0; i < finalRankReward.reward[index].tools.Count; i++)
        {
            GameManager.GetInstance().WareHouseManager.AddTool(finalRankReward.reward[index].tools[i].id, finalRankReward.reward[index].tools[i].amount);
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        switch (gameObjName)
        {
            // Each box click selects that box, restyles through Handle, then shows the box's own
            // tools. RewardToolDate must follow Handle, because Handle fills the slots with the
            // next tier instead.
            case "ButtonBox16"://进度16的按钮
                SetClickBox("ButtonBox16");
                Handle(finalRankReward);
                RewardToolDate(0);
                break;
            case "ButtonBox08"://进度8的按钮
                SetClickBox("ButtonBox08");
                Handle(finalRankReward);
                RewardToolDate(1);
                break;
            case "ButtonBox04":
                SetClickBox("ButtonBox04");
                Handle(finalRankReward);
                RewardToolDate(2);
                break;
            case "ButtonBox02":
                SetClickBox("ButtonBox02");
                Handle(finalRankReward);
                RewardToolDate(3);
                break;
            case "ButtonBox01"://进度1的按钮
                SetClickBox("ButtonBox01");
                Handle(finalRankReward);
                RewardToolDate(4);
                break;
            case "ButtonAddMoney":
                break;
            // The callback runs only after Event_NetMessage has updated re_status. AddTool uses
            // the box still selected, and the redraw below sees the new progress.
            case "ButtonReceiveReward":
                //领取奖励.....
                GetReward((obj) => { 
                    if (GetClickBox() == "ButtonBox16")
                    {
                        AddTool(0);
                    }
                    else if (GetClickBox() == "ButtonBox08")
                    {
                        AddTool(1);
                    }
                    else if (GetClickBox() == "ButtonBox04")
                    {
                        AddTool(2);
                    }
                    else if (GetClickBox() == "ButtonBox02")
                    {
                        AddTool(3);
                    }
                    else if (GetClickBox() == "ButtonBox01")
                    {
                        AddTool(4);
                    }
                    // Example: with my_rank 5, claiming ButtonBox08 with a reply that sets
                    // re_status to 8 matches no branch because 5 > 4. ButtonBox08 stays selected
                    // and Handle disables the button.
                    InitClickBoxState();
                    Handle(finalRankReward);

                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden019"));
                });
                break;
            case "ButtonClose":
                HideWindow(true);
                break;
        }
    }

    /// <summary>
    /// The request carries only the cookie, not the selected tier, and only a success callback is
    /// attached.
    /// </summary>
    public void GetReward(System.Action<object> OnGetRewardSueceed)
    {
        string path = (GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/serbattle/KnockOutAward");

        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("KnockOutAward", (int)PvzonlineNetManager.LocalRequest.KnockOutAward, path, hash);

        node.onLoadRequestFinish = OnGetRewardSueceed;

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }


    public override void Event_NetMessage(NetRequestNode netNode, net_state state)
    {
        Debug.LogError("KnockOutAward");
        base.Event_NetMessage(netNode, state);
        if (netNode.ID == (int)PvzonlineNetManager.LocalRequest.KnockOutAward)
        {
            if (netNode.description == "KnockOutAward")
            {
                // Replies are matched on ID and description, and are read only after
                // CheckNetDataException passes.
                if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) == true)
                {
                    // The reply's rank field becomes the new re_status. It is written before the
                    // callback runs, and the callback receives null.
                    string netString = netNode.JsonData["rank"].ToString();
                    finalRankReward.re_status = UnityUtilty.ConvertData<int>(netString);

                    if (netNode.onLoadRequestFinish != null)
                    {
                        netNode.onLoadRequestFinish(null);
                    }
                }
            }
        }
    }
}
