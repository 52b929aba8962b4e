/*
 * Registration window where the player chooses a nickname and an avatar. Start picks a random
 * avatar from 1 to 13, shows the input controls and immediately fills in a random name. The left
 * and right buttons step the avatar through sprites 1 to 14 with wrap-around. Random names are
 * checked with the server and redrawn while taken. The confirm button sends the URL-escaped
 * nickname and the avatar sprite name to RegisterUserInfo, and hides the window on both success
 * and failure.
 */
using UnityEngine;

public class RegisterWindow : NGUI_windowBase
{
    public UILabel   InputNickName;
    public NGUI_buttonBase  DetermineButton;
    private string yk_nickname = null;
    private string randomName = null;
    public UILabel Labelname;
    public Transform Leftbutton;
    public Transform Rightbutton;
    public UISprite PlayerTitleIcon;
    /// <summary>
    /// Static, so the current avatar index is shared by every RegisterWindow instance.
    /// </summary>
    private static int iconId;
    static System.Collections.Generic.Dictionary<string, int> pn;
    protected override void Start()
    {
        base.Start();
        iconId = UnityEngine.Random .Range (1,14);
        this.ChangePlayerLogo(iconId);
        if(this.InputNickName != null)
        {
            this.InputNickName.gameObject.SetActive(true);
        }
        if (this.DetermineButton != null)
        {
            this.DetermineButton.gameObject.SetActive(true);
        }
        if (this.Leftbutton != null )
        {
            this.Leftbutton.gameObject.SetActive( true );
        }

        if (this.Rightbutton != null)
        {
            this.Rightbutton.gameObject.SetActive(true);
        }
        if (this.PlayerTitleIcon  != null)
        {
            this.PlayerTitleIcon.gameObject.SetActive(true);
        }
        if (this.Labelname != null)
        {
            this.Labelname.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS235");
        }
        // Simulates a press of the random button so a free name is requested as soon as the window
        // opens.
        buttonEventBase("RandomButton");
    }
    /// <summary>
    /// 切换玩家头象
    /// </summary>
    /// <param name="id"></param>
    private void ChangePlayerLogo(int id )
    {
        // Wraps out-of-range indices, so pressing left on 1 gives 0, which becomes 14, and
        // pressing right on 14 gives 15, which becomes 1.
        if (id < 1)
        {
            id = 14;
        }
        else if(id > 14)
        {
            id = 1;
        }
          
        if (this.PlayerTitleIcon != null)
        {         
            // The sprite name is the avatar number, and that number is also the face ID sent at
            // registration.
            this.PlayerTitleIcon.spriteName  = id.ToString();
        }
        iconId = id;
    }
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch(gameObjName )
        {
            case "LeftButton":
                iconId  -- ;
                this.ChangePlayerLogo(iconId );
                break ;
            case "RightButton":
                iconId ++ ;
                this.ChangePlayerLogo(iconId );
                break ;
               case "DetermineButton":
                // An empty nickname shows an error message and sends nothing.
                if (string.IsNullOrEmpty(this.InputNickName.text))
                {
                    GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_007"));
                    return;
                }
               // The nickname is URL-escaped because RegisterUserInfo appends it directly to a
               // query string.
               string  randomNames = WWW.EscapeURL(this.InputNickName.text); 
               GameManager.GetInstance().LoginManager.LoginControl.RegisterUserInfo(randomNames, PlayerTitleIcon.spriteName, (obj) => { this.HideWindow(true); },
                    (obj) => { this.HideWindow(true); });

                break;
            case "RandomButton":
                    this.RandomGetPlayerName();                   
                break;
            
        }
        
    }
    /// <summary>
    /// 返回中文指定作为返回名字
    /// </summary>
    private void RandomGetPlayerName()
    {
        // Each new name is checked with request 357, and the handler draws again while the server
        // reports the name as taken.
        this.randomName = NameLibrary.GetInstance().RandomGetName();
        this.InputNickName.text = this.randomName;
        string nickName = WWW.EscapeURL(InputNickName.text);
        GameManager.GetInstance().LoginManager.LoginControl.CheckPlayerNickNameExist(nickName, this.OnCheckPlayerNickNameExistEventHandle);
    }
    private void OnCheckPlayerNickNameExistEventHandle(object obj)
    {
        // The object is the bool passed by the 357 branch of EventNetMessage: true means the name
        // is taken.
        bool isExist = (bool)obj;
        if(isExist)
        {
            this.RandomGetPlayerName();
        }
        else
        {
             this.InputNickName.text = this.randomName;
        }
    }
   
}
