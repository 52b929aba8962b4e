/*
 * Keeps one tab of a group selected: changeTapPage records the clicked TaskTagBtn and restyles the
 * whole tapButtonList, using the shared colours and sprite names declared here.
 */
using UnityEngine;

public class TaskTagBtnParent : pvz_monobase
{
    public Color activeTextColor = new Color32(242, 255, 74, 255);

    public Color normalTextColor = new Color32(245, 245, 200, 255);

    public string activeImageName = "Sel";

    public string normalImageName = "NoSel";


    public TaskTagBtn[] tapButtonList;

    [HideInInspector]
    public TaskTagBtn activeButton = null;

    /// <summary>
    /// 切换UI窗口
    /// </summary>
    /// <param name="tapButton"></param>
    public void changeTapPage(TaskTagBtn tapButton)
    {
        Debug.LogError("the button name::" + tapButton.name);


        activeButton = tapButton;

        changeAllTapState();

        if (tapButton.name == "ButtonActive")
        {
            Debug.LogError("+++++++++++++设置了活动按钮状态");
            Debug.LogError("Active state::::" + tapButton.IsActiveTapPage);
        }


    }

    /// <summary>
    /// Each button's flag is set before its own refresh, and all others are cleared first, since
    /// setTapPageState reads the flag. An activeButton missing from tapButtonList leaves every
    /// button inactive, and every entry must be non-null because each is dereferenced.
    /// </summary>
    public void changeAllTapState()
    {


        foreach (TaskTagBtn tapButton in tapButtonList)
        {
            if (tapButton != activeButton)
            {

                tapButton.IsActiveTapPage = false;

            }
        }

        foreach (TaskTagBtn tapButton in tapButtonList)
        {
            if (tapButton == activeButton)
            {

                tapButton.IsActiveTapPage = true;

            }

            tapButton.setTapPageState();

        }
    }





}
