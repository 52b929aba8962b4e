/*
 * A level-bracket tab in the rank window. A click asks ArenaRankWindow for that bracket's ranks
 * and marks this tab as selected; SetButton switches between the selected and unselected sprite
 * and width.
 */
using UnityEngine;

public class ArenaRankLevelButton : NGUI_buttonBase
{
    private int rankLevel;
    public UILabel ButtonLabel;
    public UISprite ButtonBg;
    /// <summary>
    /// Both calls cast fatherWindow to ArenaRankWindow, so the button expects to sit inside that
    /// window.
    /// </summary>
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        (fatherWindow as ArenaRankWindow).RequestArenaRankList(rankLevel);
        (fatherWindow as ArenaRankWindow).SetCurrentHotButton(this);
    }

    public void SetButton(bool isHot)
    {
        if (isHot)
        {
            ButtonBg.spriteName = "TagSel";
            ButtonBg.transform.localScale = new Vector3(190, 55, 1);
        }
        else
        {
            ButtonBg.spriteName = "TagNotSel";
            ButtonBg.transform.localScale = new Vector3(167.47f, 55, 1);
        }
    }

    public void InitArenaRankLevelButton(int rankLevel)
    {
        this.rankLevel = rankLevel;
        // Label examples: 0 uses the @ActivityPMHD03 text, 3 gives "LV.30-LV.39", and 10 gives
        // "LV.100-LV.120".
        if (rankLevel == 0)
        {
            ButtonLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityPMHD03");
        }
        else if(120 < rankLevel * 10)
        {
            ButtonLabel.text = "LV." + (rankLevel*10 + 1) + "-LV." + 120;
        }
        else if (rankLevel == 10)
        {
            ButtonLabel.text = "LV." + rankLevel*10 + "-LV." + (120);
        }
        else
        {
            ButtonLabel.text = "LV." + rankLevel*10 + "-LV." + ((rankLevel + 1)*10 - 1);
        }
        // The object name becomes the bracket's lower level, such as "30" for rankLevel 3.
        gameObject.name = (rankLevel * 10).ToString();
        // Bracket 0 starts selected and registers itself with the window; every other bracket
        // starts unselected.
        if (rankLevel == 0)
        {
            SetButton(true);
            (fatherWindow as ArenaRankWindow).SetCurrentHotButton(this);
        }
        else
        {
            SetButton(false);
        }
    }
}
