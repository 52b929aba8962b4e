/*
 * Help popup that shows GemCompoundWindow's two exchange ratios and sits over its help button;
 * pressing it hides it.
 */
using UnityEngine;

public class GemChangehelpWindow : NGUI_windowBase
{
    public UILabel description=null;

    void OnPress()
    {
        hideWindow();
    }

    protected override void begin()
    {
        base.begin();
        TalentWindowControl talentWinCtrl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>()) as TalentWindowControl;
        GemCompoundWindow compoundWindow = talentWinCtrl.gemCompoundWin;
        // The first placeholder gets ExchangeNum1, the first-tier ratio, and the second gets
        // ExchangeNum.
        description.text =GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange8", compoundWindow.ExchangeNum1.ToString(), compoundWindow.ExchangeNum.ToString(), string.Empty, string.Empty, string.Empty);
        NGUI_buttonBase button = compoundWindow.buttonHelp;
        // Copies the help button's x and y and sets its own z to -100.
        transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, -100);
    }
}
