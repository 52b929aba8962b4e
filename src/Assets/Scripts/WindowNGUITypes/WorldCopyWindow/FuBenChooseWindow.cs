/*
 * Runs the dungeon-type picker. InitWindow walks the server's simple dungeon list and sends
 * entries with FuBenNum 1 to the world button and 2 to the stone button, each through
 * InitButtonData. InitButtonData stores the open flag and attempt count on the button's
 * FuBenChooseButtonInit, then calls Handle to lock or unlock the button against the player's
 * level. Clicks return through buttonEventBase, which asks FuBenCtrl to open the chosen dungeon
 * and hides this window. The activity button's collider is disabled in InitWindow, so that button
 * gets no clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuBenChooseWindow : NGUI_windowBase
{
    public GameObject WorldButton;
    public GameObject BijouButton;
    public GameObject ActivityButton;
    public UILabel fubentext;
    /// <summary>
    /// Handle uses these as texture file names: the unlocked image is the bare name and the locked
    /// one adds "Back".
    /// </summary>
    private const string world = "world";
    private const string bijou = "stone";

    public void InitWindow(FuBenDataClass.FubenSimpleInfo windata)
    {
        ActivityButton.GetComponent<BoxCollider>().enabled = false;
        fubentext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@FuBen");
        // Entries with any other FuBenNum are ignored. If two entries share a number, the later
        // one overwrites that button's state.
        for (int i = 0; i < windata.fubensimple.Count; i++)
        {
            if (windata.fubensimple[i].FuBenNum == 1)
            {
                InitButtonData(WorldButton, windata.fubensimple, i);
            }
            else if (windata.fubensimple[i].FuBenNum == 2)
            {
                InitButtonData(BijouButton, windata.fubensimple, i);
            }
        }
    }
    private void InitButtonData(GameObject button, List<FuBenDataClass.FubenSimple> fubensimple, int index)
    {
        int num = fubensimple[index].FuBenNum;
        int isOpen = fubensimple[index].is_open;
        int challengecount = fubensimple[index].Count;
        // The open flag and count go onto the button component before Handle reads them back, so
        // this order must hold.
        FuBenChooseButtonInit buttoninit = button.GetComponent<FuBenChooseButtonInit>();
        buttoninit.IsOpen = isOpen;
        buttoninit.count = challengecount;
        // The numbers passed to Handle are minimum player levels: 9 for world and 20 for stone.
        // The stone value matches the check in buttonEventBase.
        if (num == 1)
        {
            Handle(button, "@WorldLevel", 9, world);
        }
        else if (num == 2)
        {
            Handle(button, "@StoneDungeonLevelRequire", 20, bijou);
        }
    }

    public override void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();
    }

    /// <summary>
    /// Locks the button when IsOpen is 2 or the player's level is below openlevel, so a level 15
    /// player sees the stone button locked even if the server reports it open. Otherwise it unlocks
    /// the button when IsOpen is 1. Any other IsOpen value, with enough level, changes nothing.
    /// </summary>
    private void Handle(GameObject button, string text, int openlevel, string path)
    {
        FuBenChooseButtonInit buttoninit = button.GetComponent<FuBenChooseButtonInit>();
        int level = GameManager.GetInstance().PlayerManager.playerInfo.level;

        if (buttoninit.IsOpen == 2 || level < openlevel)
        {
            button.GetComponent<BoxCollider>().enabled = false;
            buttoninit.BackGround1.mainTexture = Resources.Load("PVZ/texture/BackGround/" + path + "Back") as Texture2D;
            buttoninit.ChallengeCount.enabled = false;
            buttoninit.Des.enabled = false;

            buttoninit.OpenLevel.enabled = true;
            buttoninit.OpenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName(text);

        }
        else if (buttoninit.IsOpen == 1)
        {
            button.GetComponent<BoxCollider>().enabled = true;
            buttoninit.BackGround1.mainTexture = Resources.Load("PVZ/texture/BackGround/" + path) as Texture2D;
            buttoninit.ChallengeCount.enabled = true;
            buttoninit.ChallengeCount.text = buttoninit.count.ToString();
            buttoninit.Des.spriteName = "10";
            buttoninit.OpenLevel.enabled = false;
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        Debug.Log(gameObjName);
        FuBenCtrl fubencontrol = GameManager.GetInstance().UIControlManager.GetControl<FuBenCtrl>() as FuBenCtrl;
        switch (gameObjName)
        {
            case "ButtonWorld":
                addSoundForBtn(1);
                fubencontrol.OpenWorldCopyWindow(1, null);
                // FuBenCtrl.OpenWorldFuBenWindow reads this scene ID from FuBenManager to choose
                // which map to show.
                GameManager.GetInstance().FuBenManager.SetsenceID(1);
                // DestroyWhenClose is set only on the paths that leave for a dungeon. ButtonClose
                // hides the window without setting it.
                DestroyWhenClose = true;
                hideWindow();
                break;
            case "ButtonStone":
                int level = GameManager.GetInstance().PlayerManager.playerInfo.level;
                // This repeats Handle's level 20 threshold. Below it, the low sound and an error
                // banner are shown and the window stays open.
                if (level < 20)
                {
                    addSoundForBtn(2);
                    string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeonLevelRequire");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
                }
                else
                {
                    addSoundForBtn(1);
                    fubencontrol.OpenStoneFuBenWindow();
                    DestroyWhenClose = true;
                    hideWindow();
                }
                break;
            case "ButtonClose":
                addSoundForBtn(1);
                hideWindow();
                break;
        }
    }
    /// <summary>
    /// State 1 plays the normal click sound and 2 plays the low one used for refused actions. Other
    /// values play nothing.
    /// </summary>
    private void addSoundForBtn(int state)
    {
        if (state == 1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
        }
        else if (state == 2)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
        }
    }
}
