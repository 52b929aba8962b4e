/*
 * Shows a plant's details in a small tip panel that pops in and out with iTween. initPanel parents
 * the panel next to a given object, 180 units above it, and fills the name, quality, level,
 * fighting power and star labels. ShowTips activates the panel and scales it up to full size.
 * HideTips shrinks it to 0.3 and deactivates it when the tween completes. isShowing is set by
 * ShowTips and cleared only when the hide finishes, so HideTips does nothing on a panel that was
 * never shown.
 */
using UnityEngine;

public class TerritoryPlantTipsWindow : pvz_monobase
{
    public UILabel plantName_label;
    public UILabel plantQuality_label;
    public UILabel plantGrade_label;
    public ArtBigNumController fightNum = null;
    public UILabel starNum = null;
    public Transform stars = null;
    
    #region help button window
    private bool isShowing;

    /// <summary>
    /// 显示提示界面
    /// </summary>
    public void ShowTips()
    {
        isShowing = true;

        gameObject.SetActive(true);

        // A running tween is stopped and removed first, so a hide still in progress cannot finish
        // and deactivate the panel that is being shown.
        iTween iTweenObj = GetComponent<iTween>();
        if (iTweenObj != null)
        {
            iTweenObj.isRunning = false;
            Destroy(iTweenObj);
        }

        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one,
                "easetype", iTween.EaseType.easeOutBack, "time", 0.3f));

    }

    /// <summary>
    /// 隐藏帮助界面
    /// </summary>
    public void HideTips()
    {
        if (!isShowing)
        {
            return;
        }

        // ValueTo does not scale the object itself. It calls ChangeWindowSize by name each frame
        // with the interpolated scale, and SetHelpTipsWindowStateFalse by name at the end, so
        // renaming either method breaks the hide.
        iTween.ValueTo(gameObject, iTween.Hash("from", transform.localScale, "to", Vector3.one * 0.3f,
            "easetype", iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize",
            "time", 0.3f,
            "oncomplete", "SetHelpTipsWindowStateFalse"));
    }


    private void SetHelpTipsWindowStateFalse()
    {
        iTween iTweenObj = GetComponent<iTween>();
        if (iTweenObj != null)
        {
            iTweenObj.isRunning = false;
            Destroy(iTweenObj);
        }
        isShowing = false;
        gameObject.SetActive(false);
    }

    private void ChangeWindowSize(Vector3 vec)
    {
        transform.localScale = vec;
    }
    #endregion

    public void initPanel(GameObject fatherObj, OccupyTerritoryOrganismInfo orginfo)
    {

        // The panel is parented to the anchor's parent, so the anchor's localPosition is in the
        // same space and the panel lands 180 units above it.
        transform.parent = fatherObj.transform.parent;

        transform.localPosition = fatherObj.transform.localPosition + Vector3.up * 180;
        // The quality id drives the quality text and the colour of both the quality and name
        // labels.
        plantQuality_label.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(orginfo.quality).QualityName;
        plantQuality_label.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(orginfo.quality);
        plantName_label.text = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orginfo.orid).Name;
        plantName_label.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(orginfo.quality);
        plantGrade_label.text = "Lv. " + orginfo.grade;

        // 战斗力
        fightNum.ShowBigNumber(orginfo.fighting.ToString());

        // 星级和技能
        if (orginfo.soul == 0)
        {
            starNum.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS245");
            starNum.gameObject.transform.localPosition = new Vector3(15, -3, -20);
        }
        else
        {
            stars.gameObject.SetActive(true);
            starNum.text = "x" + orginfo.soul;

        }
    }

}
