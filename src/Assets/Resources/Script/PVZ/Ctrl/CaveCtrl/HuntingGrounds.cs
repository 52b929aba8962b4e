/*
 * Hunting entry window. begin looks up CaveCtrl and sets its player id to the local player. The
 * three entry buttons apply a level gate, reset Floor to 1, set the battle type and request the
 * local player's cave info with a type code of 1, -1 or 2. The window then hides itself, and
 * CaveManager opens the cave window when the reply arrives. Close clears CaveManager's remembered
 * cave.
 */
using UnityEngine;
public class HuntingGrounds : NGUI_windowBase {

	public GameObject noticeArrow;

	public GameObject MyHuntButton;
	public GameObject FriHuntButton;
	public GameObject ELFButton;
	
	CaveCtrl cavectrl ;

    protected override void begin()
    {
        base.begin();
		cavectrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
		cavectrl.Setplayerid(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
        SetWindowCollider();
    }
    
    /// <summary>
    /// Dispatch is by the clicked object's name; an unmatched name does nothing beyond the base
    /// handler.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch(gameObjName)
        {
            case "MyHuntButton":
            {
                    //开启权限
                    if (GameManager.GetInstance().PlayerManager.playerInfo.level
						< 3)
                    {
						GameManager.GetInstance().AudioManager.AddSound("button_low");
                        string errorBannerText = GameManager.GetInstance()
							                                .LanguageManager
							                                .GetLanguageByName("@firstpage002");
                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBannerText, 1.5f);
                        return;
                    }
					GameManager.GetInstance().AudioManager.AddSound("button_normal");
					cavectrl.Floor = 1;
					cavectrl.SetCurrentCaveBattleType (BattleType.Myhunt);
                    // CaveManager stores the id and the type code 1 so OpenLastCave can repeat
                    // this request.
                    GameManager.GetInstance().CaveManager.SendCaveInfo(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, 1, null, null);
                    DestroyWhenClose = true;
                    hideWindow();
                }
            break;
            case "FriendButton":
                {
					GameManager.GetInstance().AudioManager.AddSound("button_normal");
					cavectrl.Floor = 1;
                    cavectrl.SetCurrentCaveBattleType (BattleType.Frihunt);
                    // Friend hunting also sends the local player's id, with type -1 and no level
                    // gate.
                    GameManager.GetInstance().CaveManager.SendCaveInfo(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, -1, null, null);
                    DestroyWhenClose = true;
                    hideWindow();

                    // Listeners identify this event by the exact ExtralMessage text.
                    NGUIMessage install = new NGUIMessage();
                    install.ExtralMessage = "New Hunting_Cave window is open";
                    GameManager.GetInstance().WindowEventManager.DispatchMessage(install);
                }
            break;
            case "ELFButton":
                {
                		//解锁权限
                		 if (GameManager.GetInstance().PlayerManager.playerInfo.level
							< 8)
		                    {
							GameManager.GetInstance().AudioManager.AddSound("button_low");
		                        string errorBannerText = GameManager.GetInstance()
									                                .LanguageManager
									                                .GetLanguageByName("@firstpage003");
		                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorBannerText, 1.5f);
		                        return;
		                    }
						GameManager.GetInstance().AudioManager.AddSound("button_normal");
						cavectrl.Floor = 1;
						cavectrl.SetCurrentCaveBattleType (BattleType.Darkhunt);
						GameManager.GetInstance().CaveManager.SendCaveInfo(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, 2, null, null);
						DestroyWhenClose = true;
						hideWindow();
                
                }
            break;
            case "CloseButton":
                addSoundForBtn();
				HideWindow (true);
				// Resetting the stored player id to 0 makes a later OpenLastCave send nothing,
				// since it requires an id above 0.
				GameManager.GetInstance().CaveManager.ClearCurrentCaveInfo();
                break;
        }
    }

	//按钮点击音效
	void addSoundForBtn()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
	}
}
