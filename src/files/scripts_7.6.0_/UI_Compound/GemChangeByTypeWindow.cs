/*
 * Type filter popup for the gem compound window. Each button writes a tool type to the parent's
 * CurGemType, has TalentWindowControl rebuild toolCanUseList for that type, and then rebuilds the
 * parent's list. fwin must be set by the opener, which GemCompoundWindow does right after
 * OpenWindow, before any button is pressed. A button whose name matches none of these does nothing
 * beyond the base handler.
 */
using UnityEngine;

public class GemChangeByTypeWindow : NGUI_windowBase
{
	public GemCompoundWindow fwin=null;

	public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        if (button.name == "AllGem")//所有宝石类型
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // 99999 is the value CurGemType starts at and stands for every gem type. Storing it
            // lets the compound window's success handler reapply the same filter after an
            // exchange.
            fwin.CurGemType = 99999;
            fwin.talentWinControl.InitToolListCanUseByChooseType(99999);
            // This comes after the filter call because RefreshToolItem sizes the list from
            // toolCanUseList.Count.
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem36")//宝石类型1
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // Types 36 to 44 are the tool types that GemCompoundWindow.WhichGemGenre maps to gem
            // lines, in the same order as the ID ranges.
            fwin.CurGemType = 36;
            fwin.talentWinControl.InitToolListCanUseByChooseType(36);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem37")//宝石类型2
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 37;
            fwin.talentWinControl.InitToolListCanUseByChooseType(37);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem38")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 38;
            fwin.talentWinControl.InitToolListCanUseByChooseType(38);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem39")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 39;
            fwin.talentWinControl.InitToolListCanUseByChooseType(39);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem40")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 40;
            fwin.talentWinControl.InitToolListCanUseByChooseType(40);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem41")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 41;
            fwin.talentWinControl.InitToolListCanUseByChooseType(41);
            fwin.RefreshToolItem();
			
        }
        else if (button.name == "Gem42")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 42;
            fwin.talentWinControl.InitToolListCanUseByChooseType(42);
            fwin.RefreshToolItem();

        }
        else if (button.name == "Gem43")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 43;
            fwin.talentWinControl.InitToolListCanUseByChooseType(43);
            fwin.RefreshToolItem();

        }
        else if (button.name == "Gem44")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            fwin.CurGemType = 44;
            fwin.talentWinControl.InitToolListCanUseByChooseType(44);
            fwin.RefreshToolItem();

        }
	
	}
}
