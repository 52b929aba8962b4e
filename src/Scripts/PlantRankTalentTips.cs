/*
 * Tooltip listing a plant's talents, one line per entry. The first line uses the TalentLevel
 * label, and each further line is a copy of it, placed 20 units higher in local y per entry under
 * the same parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantRankTalentTips : NGUI_windowBase
{
    public UILabel TalentLevel;
    public void InitPlantRankTalentTips(List<RankOrgansimTalent> currentPlantTalent)
    {
        int number = 0;
        foreach (RankOrgansimTalent item in currentPlantTalent)
        {
            // An id such as "talent_3" gives talent number 3. The level info is looked up as
            // id_level, e.g. "talent_3_2", and only when the level is above 0.
            int talentId = UnityUtilty.ConvertData<int>(item.id.Replace("talent_", string.Empty));
            SoulTalentName talentInfo = SoulTalentName.GetTalentName(talentId);
            UILabel label = null;
            TalentInfo temp = null;
            if (item.level > 0)
            {
                temp = GameManager.GetInstance().SoulTalentManager.GetTalentInfoById(item.id + "_" + item.level);
            }

            if (number > 0)
            {
                label = Instantiate(TalentLevel) as UILabel;
                label.transform.parent = TalentLevel.transform.parent;
                label.transform.localScale = TalentLevel.transform.localScale;
                label.transform.localPosition = TalentLevel.transform.localPosition + new Vector3(0, 20 * number, 0);
            }
            else
            {
                label = TalentLevel;
            }

            // Without level info the line's text is left as it is, but number still advances, so
            // later lines keep their spacing. Talents numbered above 5 show AddEffect divided by
            // 100 as a percentage; the others show it as it is.
            if (temp != null)
            {
                if (talentId > 5)
                {
                    label.text = talentInfo.TalentName + "  Lv" + item.level + "   " + talentInfo.DescribeA + "   " + temp.AddEffect / 100 + "%";
                }
                else
                {
                    label.text = talentInfo.TalentName + "  Lv" + item.level  + "   " + talentInfo.DescribeA + "   " + temp.AddEffect;
                }
            }

            number++;
        }
    }
}
