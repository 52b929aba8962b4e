using System.Collections.Generic;

/// <summary>
/// 植物详情中的天赋按钮: 按住时显示该植物的天赋等级(同排行榜的PlantTalentButton)
/// </summary>
public class PlantDetailGeniusButton : PlantTalentButton
{
    public OrganismsInfo org
    {
        set
        {
            List<RankOrgansimTalent> talents = new List<RankOrgansimTalent>();
            if (value.SoulTalent != null)
            {
                foreach (SoulTalentInfo.TalentLevel talentLevel in value.SoulTalent.talentLevels)
                {
                    if (talentLevel.level == 0)
                    {
                        continue;
                    }
                    RankOrgansimTalent talent = new RankOrgansimTalent();
                    talent.id = talentLevel.id;
                    talent.level = talentLevel.level;
                    talents.Add(talent);
                }
            }
            SetPlantTalentInfo(talents);
        }
    }
}
