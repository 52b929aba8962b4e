/*
 * Drives a plant slot in the compound view, where a long press shows organism details and a short
 * click clears the slot. OnPress starts a timer, and Update opens the tip window once the press
 * has lasted longer than waitTime and marks the press as long. DoClickEvent ignores the click that
 * ends a long press. Otherwise it fetches the controller and calls DoChoose_forChooseOne, which
 * unchooses the matching list button, removes the organism from chooseOrgList and puts the slot's
 * placeholder texture and title text back.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class PlantCompoundPbtn : NGUI_buttonBase
{
    private StenthFactoryWinContr strenthFaWinContr;
    public OrganismsInfo orgInfo;
    public MyToolInfo toolInfo;
    private NGUI_windowBase win;
    private float startTime;
    /// <summary>
    /// isStart is true while a press is held with no tip window open. isLongPress lets the next
    /// DoClickEvent skip selection.
    /// </summary>
    private bool isStart = false;
    private bool isLongPress = false;
    /// <summary>
    /// A press must last longer than this many seconds before the tip opens.
    /// </summary>
    private float waitTime = 0.3f;

    private void OnPress(bool isDown)
    {
        // startTime is only reset when no press is being timed, so the timer keeps running for the
        // press already held.
        if (!isStart)
        {
            startTime = Time.time;
        }
        if (isDown && win == null)
        {
            isStart = true;
        }
        else
        {
            hideTips();
            isStart = false;
        }
    }

    void Update()
    {
        // This check runs every frame, but the tip opens only while win is null.
        if (Time.time > startTime + waitTime && isStart == true)
        {
            if (win == null)
            {
                ShowTips();
                isLongPress = true;
            }
        }
    }


    private void ShowTips()
    {
        if (orgInfo == null)
            return;

        win = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_buttonEvolve_1Tips>("PVZ_buttonEvolve_1Tips");
        (win as PVZ_buttonEvolve_1Tips).initPanel(orgInfo);

        win.gameObject.transform.parent = gameObject.transform.parent;
    }

    private void hideTips()
    {
        if (win != null)
        {
            win.hideWindow();
        }
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        // The click that ends a long press only clears the flag, so releasing after a tip does not
        // also clear the slot.
        if (isLongPress)
        {
            isLongPress = false;
            return;
        }
        strenthFaWinContr = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
        if (orgInfo != null)
        {
            DoChoose_forChooseOne();
        }
    }

    /// <summary>
    /// Needs strenthFaWinContr to be set, which DoClickEvent does before calling this method.
    /// </summary>
    public void DoChoose_forChooseOne()
    {
        if (strenthFaWinContr.chooseOrgList.Count != 0)
        {
             if(strenthFaWinContr.chooseOrgList.Count != 1)
             {
                 Debug.LogError("Error!!");
             }

             bool found = false;
             // Looks through every page child for the list button that holds the same organism id,
             // unchooses it and stops at the first match.
             foreach (GameObject page in strenthFaWinContr.strenthFactoryWin.contentBase.pageList)
             {
                 for (int i = 0; i < strenthFaWinContr.strenthFactoryWin.contentBase.pageChildCount; i++)
                 {
                     if (page.transform.GetChild(i).GetComponent<SplantToolButton>().orgInfo == null)
                     {
                         Debug.LogError("当前植物按钮没有植物信息" + page.transform.GetChild(i).name);
                     }
                     else if (orgInfo != null && page.transform.GetChild(i).GetComponent<SplantToolButton>().orgInfo.Id == orgInfo.Id)
                     {
                         page.transform.GetChild(i).GetComponent<SplantToolButton>().DoUnchoose(0);
                         found = true;
                         break;
                     }
                 }
                 if (found)
                 {
                     break;
                 }
             }
             strenthFaWinContr.chooseOrgList.Remove(orgInfo);
        }
        // A slot matching the assistant plant gets the assistant placeholder texture and title
        // text back. The main plant branch below does the same with the main placeholder.
        if (orgInfo!=null && orgInfo == strenthFaWinContr.strenthFactoryWin.comAssisPlant.GetComponent<PlantCompoundPbtn>().orgInfo)
        {
            strenthFaWinContr.strenthFactoryWin.ChangeTexture(gameObject.GetComponent<UITexture>(), strenthFaWinContr.strenthFactoryWin.path + strenthFaWinContr.strenthFactoryWin.assisPPname);
            strenthFaWinContr.strenthFactoryWin.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window003");
            orgInfo = null;
        }
        if (orgInfo != null && orgInfo == strenthFaWinContr.strenthFactoryWin.comMainPlant.GetComponent<PlantCompoundPbtn>().orgInfo)
        {
            Debug.LogError("清除掉了主植物上的图片了");
            strenthFaWinContr.strenthFactoryWin.ChangeTexture(gameObject.GetComponent<UITexture>(), strenthFaWinContr.strenthFactoryWin.path + strenthFaWinContr.strenthFactoryWin.mainPPName);
            strenthFaWinContr.strenthFactoryWin.comtitleDes.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window002");
            orgInfo = null;
        }
        if (strenthFaWinContr.strenthFactoryWin.comArtnoticeNum.activeInHierarchy)
        {
            strenthFaWinContr.strenthFactoryWin.comArtnoticeNum.SetActive(false);
        }
        // orgInfo is cleared in every path, even when neither slot matched.
        orgInfo = null;
    }
}
