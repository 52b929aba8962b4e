/*
 * Fills one row of the arena rank list from an ArenaRankInfo: rank, avatar sprite, VIP badge,
 * level and name.
 */
using UnityEngine;

public class ArenaRankPlayerInfoButton : pvz_monobase {

    public UILabel RankLevel;
    public UISprite PlayerIcon;
    public UILabel VipLabel;
    public UILabel PlayerLevel;
    public UILabel PlayerName;

    public void InitArenaRankPlayerInfo(ArenaRankInfo rankInfo)
    {
        RankLevel.text = rankInfo.rank.ToString();
        PlayerIcon.spriteName = rankInfo.face.ToString();
        // Expired VIP hides the badge's parent object; otherwise it shows "VIP" plus the grade.
        if (rankInfo.VipIsTimeOut())
        {
            VipLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            VipLabel.text = "VIP" + rankInfo.vip_grade;
        }
        PlayerLevel.text = "LV." + rankInfo.grade;
        PlayerName.text = rankInfo.nickname;
    }
}
