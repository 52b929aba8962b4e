/*
 * One row of the rank list. InitPlayerInfoButton fills it from an entry and remembers the entry's
 * absolute list index; a click asks the parent PlantRankWindow to show that entry's details.
 */
using UnityEngine;
using LitJson;
public class PlayerInfoRank : NGUI_buttonBase
{
    public ArtBigNumController FightNumLabel;//战斗力数值艺术字
    public UILabel PlayerNameLabel;//玩家名称
    public UILabel RankNumLabel;//排名
    public UILabel PlantsNameLabel;//阵容名称
    public GameObject first;//冠军图标
    public GameObject second;//亚军图标
    public GameObject third;//季军图标
    int index = 0;
    int orgDate = 0;
    public void InitPlayerInfoButton(RankOrgansimData PlayerRank, int index)
    {
        PlayerNameLabel.text = PlayerRank.nickname.ToString();
        FightNumLabel.ShowBigNumber(PlayerRank.fighting.ToString());
        RankNumLabel.text = PlayerRank.rank.ToString();

        // If no base info is found for the prototype, the plant name label keeps whatever text it
        // already had.
        OrganismsBaseInfo baseinfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(PlayerRank.prototype_id);
        if (baseinfo != null)
        {
            PlantsNameLabel.text = baseinfo.Name;
        }
        this.index = index;
        // The rank number, not the list index, decides which medal icon RankGrade shows.
        this.orgDate = PlayerRank.rank;
        RankGrade();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        (fatherWindow as PlantRankWindow).InitOnePlantInfo(this.index);
    }

    /// <summary>
    /// 冠军,亚军，季军图标控制
    /// </summary>
    private void RankGrade()
    {
        // Ranks 1, 2 and 3 turn on their own icon; any other rank turns all three icons off. The 1
        // to 3 cases do not turn off the other two icons.
        if (orgDate == 1)
        {
            first.gameObject.SetActive(true);
        }
        else if (orgDate == 2)
        {
            second.gameObject.SetActive(true);
        }
        else if (orgDate == 3)
        {
            third.gameObject.SetActive(true);
        }
        else
        {
            first.gameObject.SetActive(false);
            second.gameObject.SetActive(false);
            third.gameObject.SetActive(false);
        }
    }
}
