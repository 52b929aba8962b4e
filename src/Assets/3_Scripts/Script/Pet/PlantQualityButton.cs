/*
 * Opens a PlantQualityTips for org under the button's parent when pressed down with no tip
 * referenced, and hides that tip on release or any other press event. Nothing opens while org is
 * null.
 */
using UnityEngine;

public class PlantQualityButton : NGUI_buttonBase
{
    public OrganismsInfo org;

    private PlantQualityTips qualityTips;


    private void OnPress(bool isDown)
    {

        if (isDown && qualityTips == null)
        {
            ShowTips();
        }
        else
        {
            hideTips();
        }

    }

    void ShowTips()
    {
        
        if (org != null)
        {
            qualityTips = GameManager.GetInstance().NGUIManager.OpenWindow<PlantQualityTips>("PlantQualityTips");
            qualityTips.InitPanel(org);
            qualityTips.gameObject.transform.parent = this.gameObject.transform.parent;
        }


    }

    void hideTips()
    {
        if (qualityTips != null)
        {
            qualityTips.HideWindow(true);
        }

    }
}
