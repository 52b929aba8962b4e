/*
 * Pressing down while no tip is referenced opens a PlantGrouthTips window filled from org and
 * moves it under the button's parent, so it appears beside the button. Release, or any other press
 * event, hides that tip, and nothing opens while org is null.
 */
using UnityEngine;

public class PlantGrouthButton : NGUI_buttonBase 
{
    private PlantGrouthTips grouthTip;

    public OrganismsInfo org;

    public PlantGrouthButton()
    {
    }

	void OnPress(bool isDown)
    {

        if (isDown&&grouthTip==null)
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
        if (org!=null)
        {
            grouthTip = GameManager.GetInstance().NGUIManager.OpenWindow<PlantGrouthTips>("PlantGrouthTips");
            grouthTip.InitPanel(org);
            grouthTip.gameObject.transform.parent = this.gameObject.transform.parent;
        }
       
    
    }

    void hideTips()
    {
        if (grouthTip!=null)
        {
           grouthTip.HideWindow(true);
        }
    
    }
}
