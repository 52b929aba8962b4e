using UnityEngine;
using System.Collections.Generic;

public class JewelMinePassLevelRewardTips : pvz_monobase 
{
    private System.Collections.Generic.List<RewardToolInfo> passGateRewardInfor;
    private System.Collections.Generic.List<RewardToolInfo> zombiesMayRewardInfor;

    public GameObject PassLevelRewardTipsWindow;
    bool isShowing; //Prevent the user from showing the help card repeatedly
    bool isHiding; //Prevent the user from hiding the help card repeatedly

    /// <summary>
    /// Set this before the first press. ShowTips passes this list to the window every time it
    /// opens, so later changes show on the next press.
    /// </summary>
    public void SetJewelMinePassGateRewardTips(System.Collections.Generic.List<RewardToolInfo> passGateRewardInfo)
    {
        passGateRewardInfor = passGateRewardInfo;
    }

    void Start()
    {
        //Init the state
        SetPassLevelRewardTipsWindowStateFalse();
    }

    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// Press shows the card and release hides it.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            addSoundForBtn();
            ShowTips();
        }

        if (!isDown)
        {
            HideTips();
        }
    }

    //Show the help card
    void ShowTips()
    {
        if (!isShowing)
        {
            isShowing = true;
            SetPassLevelRewardTipsWindowStateTrue();
            PassLevelRewardTipsWindow.transform.localScale = UnityUtilty.GetVector3Zero();
            iTween.ScaleTo(PassLevelRewardTipsWindow, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.3f));
            // Rebuilt on every show, after the window is activated, so the most recently set
            // reward list is used.
            PassLevelRewardTipsWindow.GetComponent<JewelMinePassLevelRewardTipsWindow>().initPanel(transform, passGateRewardInfor);
        }
    }

    //Set the help card state to true
    void SetPassLevelRewardTipsWindowStateTrue()
    {
        PassLevelRewardTipsWindow.SetActive(true);
    }

    //Set the help card state to false
    void SetPassLevelRewardTipsWindowStateFalse()
    {
        isHiding = false;
        isShowing = false;
        PassLevelRewardTipsWindow.SetActive(false);
    }

    //Change the size of the help card while it is being hidden
    void ChangeWindowSize(Vector3 vec)
    {
        PassLevelRewardTipsWindow.transform.localScale = vec;
    }

    void HideTips()
    {
        if (!isHiding)
        {
            isHiding = true;
            // iTween calls ChangeWindowSize and SetPassLevelRewardTipsWindowStateFalse by name.
            // The card shrinks to 0.3, then is deactivated and both flags are reset.
            iTween.ValueTo(gameObject, iTween.Hash("from", PassLevelRewardTipsWindow.transform.localScale, "to", Vector3.one * 0.3f, "easetype", iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize", "time", 0.3f, "oncomplete", "SetPassLevelRewardTipsWindowStateFalse"));
        }
    }
}
