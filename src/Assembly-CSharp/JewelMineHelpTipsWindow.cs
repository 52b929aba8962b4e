using UnityEngine;
using LitJson;

public class JewelMineHelpTipsWindow : pvz_monobase {
    
    public GameObject HelpTipsWindow;
    bool isShowing; //Prevent the user from showing the help card repeatedly
    bool isHiding; //Prevent the user from hiding the help card repeatedly

    void Start () {
        //Init the state
        SetHelpTipsWindowStateFalse();
    }

    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// Press shows the card and release hides it, so the card stays up only while the button is
    /// held.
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
    void ShowTips() {
        if (!isShowing) {
            isShowing = true;
            SetHelpTipsWindowStateTrue();
            // Starts from zero so the ease-out-back pop grows from nothing to full size.
            HelpTipsWindow.transform.localScale = UnityUtilty.GetVector3Zero();
            iTween.ScaleTo(HelpTipsWindow, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.3f)); 
        }
    }

    //Set the help card state to true
    void SetHelpTipsWindowStateTrue()
    {
        HelpTipsWindow.SetActive(true);
    }

    //Set the help card state to false
    void SetHelpTipsWindowStateFalse()
    {
        isHiding = false;
        isShowing = false;
        HelpTipsWindow.SetActive(false);
    }

    //Change the size of the help card while it is being hidden
    void ChangeWindowSize(Vector3 vec)
    {
        HelpTipsWindow.transform.localScale = vec;
    }

    void HideTips()
    {
        if (!isHiding)
        {
            isHiding = true;
            // iTween calls ChangeWindowSize and SetHelpTipsWindowStateFalse by name, so renaming
            // either one breaks the hide. The card shrinks to 0.3, then is deactivated and both
            // flags are cleared so the next press can show it.
            iTween.ValueTo(gameObject, iTween.Hash("from", HelpTipsWindow.transform.localScale, "to", Vector3.one * 0.3f, "easetype", iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize", "time", 0.3f, "oncomplete", "SetHelpTipsWindowStateFalse"));
        }
    }
}
