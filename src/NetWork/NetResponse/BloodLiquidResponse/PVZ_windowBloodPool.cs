/*
 * Shows the blood pool: hp over maxhp, whether auto recovery is on, and one of five images chosen
 * by how full it is. InitPanle stores hp, maxhp and the mode. The PVZ_windowBloodLiquid opened by
 * Button_sure gets this window as its father, so it can read these back and redraw after a refill.
 * ButtonSwitch asks ChoosePlantCtrl for the opposite auto mode, and ButtonClose hides the window.
 */
using UnityEngine;

public class PVZ_windowBloodPool : NGUI_windowBase
{
    /// <summary>
    /// init is open a label
    /// </summary>
    public UILabel title;
    /// <summary>
    /// to say you why open the window
    /// </summary>
    public UILabel bloodSYtext;
    /// <summary>
    /// now show the panle blood
    /// </summary>
    public UILabel currentblood;
    /// <summary>
    /// show the chat
    /// </summary>
    public UILabel desc;
    /// <summary>
    /// add the blood
    /// </summary>
    public UILabel addblood;

    public UILabel Isopentext;
    public UITexture bloodicon;
    /// <summary>
    /// -1 stands for no mode until InitPanle runs; for any value other than the two SOAutoAddBlood
    /// modes the mode text is left as it is and ButtonSwitch does nothing.
    /// </summary>
    public int IsOpen = -1;
    /// <summary>
    /// Kept as text and parsed as decimal wherever used, so InitPanle must set numeric strings
    /// before a refill reads them.
    /// </summary>
    public string hp=string.Empty;
    public string maxhp=string.Empty;

    protected override void begin()
    {
        base.begin();
        title.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_12");
        desc.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_1");
        bloodSYtext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_0");
        addblood.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_2");
       
    }

    public void InitPanle(string hp, string maxhp,int Isopen)
    {
        this.hp = hp;
        this.maxhp = maxhp;
        IsOpen = Isopen;
        currentblood.text = hp + "/" + maxhp;
        // decimal.Parse throws FormatException on text that is not a number.
        decimal HPN = decimal.Parse(hp);
        // Fifths of maxhp set the image bands: with maxhp 1000 the limits are 200, 400, 600 and
        // 800, so hp 450 loads bp2 and hp 900 loads bp4. An hp above maxhp matches no band and
        // keeps the previous image; zero or negative falls in bp0.
        decimal e2 =decimal.Parse(maxhp) * 0.2m;
        decimal e4 =decimal.Parse(maxhp) * 0.4m;
        decimal e6 =decimal.Parse(maxhp) * 0.6m;
        decimal e8 =decimal.Parse(maxhp) * 0.8m;

        if (IsOpen == (int)SOAutoAddBlood.AutoRecovery)
        {
            Isopentext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_11");
        }
        else if (IsOpen == (int)SOAutoAddBlood.No)
        {
            Isopentext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_10");
        }
        //根据界面状态改变图片
        if (HPN <= e2)
        {
            bloodicon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/bp0") as Texture;

        }
        else if (HPN <= e4 && HPN > e2)
        {
            bloodicon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/bp1") as Texture;
        }
        else if (HPN <= e6 && HPN > e4)
        {
            bloodicon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/bp2") as Texture;
        }
        else if (HPN <= e8 && HPN > e6)
        {
            bloodicon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/bp3") as Texture;
        }
        else if (HPN <= decimal.Parse(maxhp) && HPN > e8)
        {
            bloodicon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/bp4") as Texture;
        }

    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        Debug.Log(gameObjName);
        if (gameObjName == "ButtonClose")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            HideWindow();
        }
        else if (gameObjName == "ButtonSwitch")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ChoosePlantCtrl control = GameManager.GetInstance().UIControlManager.GetControl("ChoosePlantCtrl") as ChoosePlantCtrl;
            if (IsOpen == (int)SOAutoAddBlood.AutoRecovery)
            {
                // IsOpen is not changed here; the mode text follows IsOpen as set by InitPanle.
                control.AutoAddBlood((int)SOAutoAddBlood.No);
            }
            else if (IsOpen == (int)SOAutoAddBlood.No)
            {
                control.AutoAddBlood((int)SOAutoAddBlood.AutoRecovery);
            }
            
        }
        else if (gameObjName == "Button_sure")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            PVZ_windowBloodLiquid Return = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_windowBloodLiquid>("PVZ_windowBloodLiquid");
            // Registers this window as father so the liquid window can read hp, maxhp and IsOpen
            // and call InitPanle.
            Return.SetFatherWindow(this);
            
        }

    }
}
