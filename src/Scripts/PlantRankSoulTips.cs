/*
 * Tooltip listing one soul's grade and stat bonuses. InitPanel stores the soul id, and
 * InitPlantRankSoulTips must be called after it to fill the labels.
 */
using UnityEngine;

public class PlantRankSoulTips : NGUI_windowBase
{
    public UILabel bloodLabel;
    public UILabel attackLabel;
    public UILabel hitLabel;
    public UILabel evadeLabel;
    public UILabel speedLabel;
    public UILabel damageLabel;
    public UILabel hurtLabel;
    public UILabel SoulLabel;

    public int soulId;

    /// <param name="soul">神魂的id</param>
    public void InitPanel(int soul)
    {
        soulId = soul;
    }
    public void InitPlantRankSoulTips()
    {
        SoulInfo soulInfo = GameManager.GetInstance().SoulTalentManager.GetSoulInfoById(soulId);
        int num = soulInfo != null ? soulInfo.SoulGrade : 0;

        // A missing soul or a grade of 0 returns without touching any label.
        if (num == 0)
        {
            return;
        }
        if (soulInfo != null)
        {
            SoulLabel.text  = "X " +num.ToString();
            // Each stat value is divided by 100 and shown as a percentage, e.g. 1500 shows as 15%.
            bloodLabel.text = soulInfo.SoulHp/100+"%";
            attackLabel.text = soulInfo.SoulAttack/100+"%";
            hitLabel.text = soulInfo.SoulPrecision/100+"%";
            evadeLabel.text = soulInfo.SoulMiss/100 +"%";
            speedLabel.text = soulInfo.SoulSpeed/100  +"%";
            damageLabel.text = soulInfo.SoulExtraInjure/100 +"%";
            hurtLabel.text  =soulInfo.SoulMissInjure/100 +"%";
        }
    }
}
