/*
 * Shows a ComToolTips window for a tool while the button is held, and hides it with
 * HideWindow(true) when the button is released. An object named "Scrollico" always shows the tool
 * with id StrenthFactoryWin.TOOL_COMP_CATALYST, parented two levels up. Every other object shows
 * its own tool field.
 */
using UnityEngine;

public class PVZ_buttonMat : pvz_monobase
{
    public ToolInfo tool;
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
        // This branch ignores the tool field and reads the tool info by id from ToolManager.
        if (gameObject.name == "Scrollico")
        {
            ToolInfo toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(StrenthFactoryWin.TOOL_COMP_CATALYST);
            win = GameManager.GetInstance().NGUIManager.OpenWindow<ComToolTips>("ComToolTips");
            (win as ComToolTips).initPanel(toolInfo);
            win.gameObject.transform.parent = gameObject.transform.parent.parent;
            if (!win.gameObject.activeInHierarchy)
            {
                win.gameObject.SetActive(true);
            }
            return;
        }

        // A non-Scrollico button with no tool logs an error and opens no window.
        if (tool == null)
        {
            Debug.LogError("tool is null");
            return;
        }
        win = GameManager.GetInstance().NGUIManager.OpenWindow<ComToolTips>("ComToolTips");
        (win as ComToolTips).initPanel(tool);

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
            win.HideWindow(true);
        }
    }
}
