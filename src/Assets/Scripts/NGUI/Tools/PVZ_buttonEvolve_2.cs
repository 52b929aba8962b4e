/*
 * Shows a ComToolTips window for the organism base info in org while the button is held, and hides
 * it when the button is released. The window is parented under the button's parent and activated
 * if it is inactive.
 */
using LitJson;
using UnityEngine;

public class PVZ_buttonEvolve_2 : pvz_monobase
{
    public OrganismsBaseInfo org;
    private NGUI_windowBase win;

    private void OnPress(bool isDown)
    {
        if (isDown && win == null)
        {
            ShowTips();
        }
        else
        {
            hideTips();
        }
    }

    private void ShowTips()
    {
        // With no org set, no window opens, so win stays null.
        if (org == null)
            return;

        win = GameManager.GetInstance().NGUIManager.OpenWindow<ComToolTips>("ComToolTips");
        (win as ComToolTips).initPanel(org);

        win.gameObject.transform.parent = gameObject.transform.parent;
        if (!win.gameObject.activeInHierarchy)
        {
            win.gameObject.SetActive(true);
        }
    }

    private void hideTips()
    {
        if (win != null)
        {
            win.hideWindow();
        }
    }
}
