/*
 * Shows talent tips while the button is held. Pressing sets pressed, LateUpdate opens
 * PlantRankTalentTips once while pressed if no tips object exists, and releasing destroys the tips
 * window found by name.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlantTalentButton : NGUI_buttonBase
{
    public List<string> talentId;
    private List<RankOrgansimTalent> orgTanletInfo;
    private GameObject plantRankTalentTips;
    bool isShowing = false;
    public bool pressed = false;
    /// <summary>
    /// Called by InitOnePlantInfo each time an entry is selected; the list is read only when the
    /// tips open.
    /// </summary>
    public void SetPlantTalentInfo(List<RankOrgansimTalent> orgTanletInfo)
    {
        this.orgTanletInfo = orgTanletInfo;
    }
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        if (isShowing)
        {
            isShowing = false;
        }
    }
    private void OnPress(bool isPressed)
    {
        if (isPressed && !pressed)
        {
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject ttips = GameObject.Find("PlantRankTalentTips");
            Destroy(ttips);
        }
    }
    private void LateUpdate()
    {
        if (pressed && plantRankTalentTips == null)
        {
            Opentipps();
        }
    }
    void Opentipps()
    {
        isShowing = true;
        plantRankTalentTips = GameManager.GetInstance().NGUIManager.OpenWindow("PlantRankTalentTips");
        plantRankTalentTips.GetComponent<PlantRankTalentTips>().InitPlantRankTalentTips(orgTanletInfo);
    }
}
