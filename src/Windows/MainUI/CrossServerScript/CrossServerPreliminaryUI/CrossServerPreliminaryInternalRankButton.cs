/*
 * Row in the preliminary internal ranking showing one player's rank, name, server, points, VIP tag
 * and head icon, with the rank badge drawn twice.
 */
using UnityEngine;

public class CrossServerPreliminaryInternalRankButton : pvz_monobase
{

    public UILabel labelRank;
    public UILabel labelName;
    public UILabel labelServer;
    public UILabel labelIntegral;
    public UISprite icoHead;
    public UISprite rankSprite_left;
    public UISprite rankSprite_right;
    public UILabel icoVip;


    public void InitPreliminaryRankButton(CrossServerPreliminaryInternalRank preliminaryRankData)
    {
        labelIntegral.text = preliminaryRankData.integral.ToString();
        labelName.text = preliminaryRankData.nickname;
        labelServer.text = preliminaryRankData.server_name;
        labelRank.text = preliminaryRankData.rank.ToString();

        if (preliminaryRankData.VipIsTimeOut())
        {
            icoVip.gameObject.SetActive(false);
        }
        else
        {
            icoVip.text = "VIP" + preliminaryRankData.vip_grade;
        }


        // fid values containing http are cut to the file name without .jpg. Other values are used
        // as the sprite name unchanged.
        string iconIdStr = preliminaryRankData.fid;
        if (preliminaryRankData.fid.Contains("http"))
        {
            int posStr = preliminaryRankData.fid.LastIndexOf("/");
            iconIdStr = preliminaryRankData.fid.Substring(posStr + 1).Replace(".jpg", string.Empty);
        }
        icoHead.spriteName = iconIdStr.ToString();

        // Rank 1 uses rankIcon0, rank 2 uses rankIcon1, and so on. The right badge has x-scale
        // -113, which mirrors the left one horizontally.
        rankSprite_left.spriteName = "rankIcon" + (preliminaryRankData.rank - 1);
        rankSprite_left.transform.localScale = new Vector3(113, 100, 1);
        rankSprite_right.spriteName = "rankIcon" + (preliminaryRankData.rank - 1);
        rankSprite_right.transform.localScale = new Vector3(-113, 100, 1);


    }
}
