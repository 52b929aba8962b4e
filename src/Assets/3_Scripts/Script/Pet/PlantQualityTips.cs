/*
 * Quality tooltip for an organism. For quality ids 1 to 14 it shows the next quality's name, an
 * effect text whose percentage is five times the current id, and the current quality's success
 * ratio as a percentage. At quality 15 it relabels the rows, shows the current quality and the 75%
 * effect, and blanks the probability. Any other id leaves every label as it was. Quality names,
 * colours and ratios come from OrganismManager, and texts come from LanguageManager keys.
 */
using UnityEngine;

public class PlantQualityTips : NGUI_windowBase 
{
    /// <summary>
    /// Kept from InitPanel and read only inside it.
    /// </summary>
    OrganismsInfo org;

    /// <summary>
    /// Value labels: next quality name, effect text and success probability.
    /// </summary>
    public UILabel NextAttr;

    public UILabel Nexteffect;

    public UILabel probability;

    /// <summary>
    /// Caption labels for the three values; only the quality 15 branch rewrites them, so the other
    /// branches keep whatever captions the window already shows.
    /// </summary>
    public UILabel NextAttrLabel;

    public UILabel NexteffectLabel;

    public UILabel probaLabel;

    /// <summary>
    /// Fills the labels in one pass with no default branch, so the caller has to pass an organism
    /// whose QualityId is in the range 1 to 15 for anything to change.
    /// </summary>
    public void InitPanel(OrganismsInfo initOrg)
    {
       org = initOrg;
       
        // Quality 1: the next name comes from quality 2, the effect is "5%", and the probability
        // is the SucessRatio of quality 1 followed by "%", so a ratio of 90 shows "90%".
        if (org.QualityId==1)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId+1).QualityName;
            // The colour comes from the current quality id, not from the next one whose name is
            // shown.
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            // The same key and the same first argument "4" are used in every branch; only the
            // percentage changes, one step of 5% per quality.
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006","4","5%",null,null,null);
            // The success ratio is read from the current quality, the one being upgraded from.
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio+"%";
        }
       else if (org.QualityId==2)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "10%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==3)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "15%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==4)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "20%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==5)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "25%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==6)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "30%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==7)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "35%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==8)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "40%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==9)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "45%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==10)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "50%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==11)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "55%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==12)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "60%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==13)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "65%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
       else if (org.QualityId==14)
        {
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId + 1).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "70%", null, null, null);
            probability.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).SucessRatio + "%";
        }
        else if (org.QualityId==15)
        {
            
            // Captions are replaced with texts from other keys, so the rows read as the current
            // state rather than an upgrade.
            NextAttrLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window101", null, null, null, null, null);
            NextAttr.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(org.QualityId).QualityName;
            NextAttr.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
            NexteffectLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips008");
            Nexteffect.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips006", "4", "75%", null, null, null);
            // The probability row and its caption are blanked instead of hidden, so the row stays
            // in the layout with no text.
            probaLabel.text = string.Empty;
            probability.text = string.Empty;
        }

    }

}
