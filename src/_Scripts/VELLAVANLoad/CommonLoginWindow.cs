/*
 * Login screen that sends the start button to the platform SDK login, using either the last-used
 * server or one the login manager picks, and lets the player choose a server from an animated
 * ServerChoose panel. init registers a server-list callback so the server name label refreshes
 * when the list arrives, then sets the platform buttons and hides the panel. Opening the panel
 * hides the title logo and start button. Picking a server saves its id as the last login server,
 * shrinks the panel and brings them back. isShowChooseServerPanel and hasSetChooseServer carry the
 * panel state between clicks and animation callbacks.
 */
using UnityEngine;
using LitJson;

public class CommonLoginWindow : LoginBaseWindow
{
    public UIButton ChooseServerButton;
    public UIButton LorbebexLoginButton;
    public UIButton GameStartButton;

    public GameObject UUCLoginButton;

    public GameObject ChooseServerRoot;
    /// <summary>
    /// Becomes true once a server has been picked; until then each opening of the panel registers
    /// the selection callback again.
    /// </summary>
    bool hasSetChooseServer = false;


    public UILabel userId;


    /// <summary>
    /// True only after the open animation has finished; false again once closing starts or the
    /// panel is hidden.
    /// </summary>
    private bool isShowChooseServerPanel = false;

    /// <summary>
    /// Shows each platform-specific login button only on its own platform by scaling it to one, and
    /// hides it otherwise by scaling it to zero rather than deactivating it. The lorbebex button is
    /// looked up by name if it is not assigned; the UUC button must be assigned.
    /// </summary>
    void ChangePlatformLoginButton()
    {
        if (LorbebexLoginButton == null)
        {
            LorbebexLoginButton = UnityUtilty.GetNGUIPart<UIButton>(transform, "Button_youkialogin");
        }
        if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex)
        {
            LorbebexLoginButton.transform.localScale = Vector3.one;
        }
        else
        {
            LorbebexLoginButton.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        if (GameManager.GetInstance().PlateForm == pvz_plantform.uuc)
        {
            UUCLoginButton.transform.localScale = Vector3.one;
        }
        else
        {
            UUCLoginButton.transform.localScale = UnityUtilty.GetVector3Zero();
        }

    }

    /// <summary>
    /// Writes the name of the last login server into the ServerNameLabel child of the server
    /// button, or clears the label when the saved id matches no server.
    /// </summary>
    public void SetChooseServerButton()
    {
        if (ChooseServerButton != null)
        {
            UILabel serverNameLabel = UnityUtilty.GetNGUIPart<UILabel>(ChooseServerButton.transform, "ServerNameLabel");
            string serverId = GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId();
            json_ServerList serverInfo = GameManager.GetInstance().LoginManager.GetServerInfoById(serverId);

            if (serverNameLabel != null)
            {
                if (serverInfo != null)
                {
                    serverNameLabel.text = serverInfo.name;
                }
                else
                {
                    serverNameLabel.text = string.Empty;
                }
               
            }
        }
    }


    protected override void init()
    {
        base.init();
        if (ChooseServerButton == null)
        {
            ChooseServerButton = UnityUtilty.GetNGUIPart<UIButton>(transform, "ChooseServerButton");
        }
  
        // Assignment replaces any earlier handler, so only this window refreshes its label when
        // the server list arrives; the direct call below fills the label from whatever list is
        // already loaded.
        GameManager.GetInstance().LoginManager.OnGetServerListScuess = delegate()
        {
            SetChooseServerButton();
        };
        SetChooseServerButton();
        ChangePlatformLoginButton();
        // The panel starts hidden and flagged as closed.
        HideChooseServerWindow();

    }





    /// <summary>
    /// Buttons are matched by name prefix, so clones with suffixed names still route here; the
    /// server button is matched by reference.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        if (button.name.StartsWith(("Button_youkialogin")))
        {
            Android_SDK_Manager.LoginEx(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId(), 0);
        }
        else if (button.name.StartsWith("LoginButton"))
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // Ignores presses while a login is already in progress.
            if (GameManager.GetInstance().LoginManager.IsLogining)
            {
                return;
            }
            // Debug builds skip the SDK and send the login request directly, marking the login as
            // running first so repeated presses are ignored.
            if (UnityEngine.Debug.isDebugBuild)
            {
                GameManager.GetInstance().LoginManager.IsLogining = true;
                GameManager.GetInstance().LoginManager.LoginControl.LoginRequest() ;
            }
            else
            {
                // Without a server list the press only asks for it again; the player has to press
                // once more after it arrives.
                if (GameManager.GetInstance().LoginManager.GetServerList() == null)
                {
                    RequestGetServerList();
                    return;
                }
                // With a saved server id, lorbebex, xiaomi and ppzs log in through Login, and
                // every other platform through LoginEx with a second argument of 0.
                if (!string.IsNullOrEmpty(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId()))
                {
                    if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex || GameManager.GetInstance().PlateForm == pvz_plantform.xiaomi)
                    {
                        Debug.LogError("call Login2");
                        Android_SDK_Manager.Login(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId());
                    }
                    else if (GameManager.GetInstance().PlateForm == pvz_plantform.ppzs)
                    {
                        Debug.LogError("call Login ppzs");
                        Android_SDK_Manager.Login(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId());
                    }
                    else
                    {
                        Debug.LogError("call LoginEx2");
                        Android_SDK_Manager.LoginEx(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId(), 0);
                    }
                }
                else
                {
                    // No saved id: the login manager picks a server, and if it returns null the
                    // press does nothing.
                    json_ServerList selectedServerInfo = GameManager.GetInstance().LoginManager.GetAviableServerInfoById();

                    if (selectedServerInfo != null)
                    {
                        // Same platform split as above, using the picked server's sid.
                        if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex || GameManager.GetInstance().PlateForm == pvz_plantform.xiaomi || GameManager.GetInstance().PlateForm == pvz_plantform.ppzs)
                        {
                            Debug.LogError("call Login");
                            Android_SDK_Manager.Login(selectedServerInfo.sid);
                        }
                        else
                        {
                            Debug.LogError("call LoginEx");
                            Android_SDK_Manager.LoginEx(selectedServerInfo.sid, 0);
                        }
                    }

                }
            }
        }
        else if (button == ChooseServerButton.gameObject)
        {
            // The flag turns true only when the open animation ends, so a press during the opening
            // tween starts the open sequence again instead of closing the panel.
            if (!isShowChooseServerPanel)
            {
                    if (!isShowChooseServerPanel)
                        ShowChooseServerWindow();
               
            }
            else
            {
                // Closing shrinks the panel to zero over 0.5 s and restores the logo and start
                // button at once; the panel object stays active.
                iTween.ScaleTo(ChooseServerRoot,
                iTween.Hash("scale", UnityUtilty.GetVector3Zero(), "time", 0.5f,
                "oncompletetarget", gameObject, "oncomplete", "OnFinishSmallChooseServerWin"));
                SetGameLogoAndStartButtonState(true);
                isShowChooseServerPanel = false;
            }
            
            
        }
    }

    /// <summary>
    /// Completion target for the closing tween; it does nothing.
    /// </summary>
    void OnFinishSmallChooseServerWin()
    {
    }

    /// <summary>
    /// Hides the panel at once without animation and resets the open flag.
    /// </summary>
    void HideChooseServerWindow()
    {
        if (ChooseServerRoot != null)
        {
            isShowChooseServerPanel = false;
            ChooseServerRoot.transform.localScale = UnityUtilty.GetVector3Zero();
            ChooseServerRoot.SetActive(false);

        }
    }


    void ShowChooseServerWindow()
    {
        if (ChooseServerRoot != null)
        {
            // Without a server list the panel stays closed, an error banner is shown and the logo
            // and start button stay visible.
            if (GameManager.GetInstance().LoginManager.GetServerList() == null)
            {
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_008"));
                SetGameLogoAndStartButtonState(true);
                return;
            }
            SetGameLogoAndStartButtonState(false);
            ChooseServerRoot.SetActive(true);
            ServerChoose serverChoose = ChooseServerRoot.GetComponent<ServerChoose>();
            if (serverChoose != null)
            {
                // The selection callback is registered on each opening until a server has been
                // picked once; after that the panel keeps the callback it already holds.
                if (!hasSetChooseServer)
                {
                    serverChoose.SetServerChoosePanel((str) =>
                    {
                        // On selection: save the id as the last login server, shrink the panel,
                        // restore the logo and start button, refresh the server label and move the
                        // panel back to z 0.
                        GameManager.GetInstance().GameSettingManager.SetGameLastLoginServerId(str);
                        iTween.ScaleTo(ChooseServerRoot, iTween.Hash("scale", UnityUtilty.GetVector3Zero(), "time", 0.5f));
                        isShowChooseServerPanel = false;
                        SetGameLogoAndStartButtonState(true);
                        SetChooseServerButton();
                        Vector3 pos = UnityUtilty.ChangeVector3(ChooseServerRoot.transform.localPosition, VectorPart.Z, 0);
                        ChooseServerRoot.transform.localPosition = pos;
                        hasSetChooseServer = true;
                    });

                }

                // Moves the panel to z -40 while it is open; the selection callback moves it back
                // to 0.
                Vector3 newPos = UnityUtilty.ChangeVector3(ChooseServerRoot.transform.localPosition, VectorPart.Z, -40);
                ChooseServerRoot.transform.localPosition = newPos;

                // Grows the panel to full size over 0.5 s; OnShowChooseServerFinish marks it open
                // when the tween completes.
                iTween.ScaleTo(ChooseServerRoot, iTween.Hash("scale", Vector3.one, "time", 0.5f,
                "easytype", iTween.EaseType.easeOutBounce,
                "oncompletetarget", gameObject, "oncomplete", "OnShowChooseServerFinish"));

            }
        }
        else
        {
            Debug.LogError("ChooseServerRoot is null..");
        }

    }

    void OnShowChooseServerFinish()
    {
        isShowChooseServerPanel = true;
    }

    /// <summary>
    /// Shows or hides the first child of GameTitleTran, which is the logo that
    /// LoginBaseWindow.ChangeGameLogo places there, and scales the start button to one or zero to
    /// match.
    /// </summary>
    void SetGameLogoAndStartButtonState(bool isShow)
    {
        Transform logoTrans = GameTitleTran.GetChild(0);
        if (logoTrans != null)
        {
            if (isShow)
            {
                logoTrans.gameObject.SetActive(true);
                if (GameStartButton != null)
                {
                    GameStartButton.transform.localScale = Vector3.one;
                }
            }
            else
            {
                logoTrans.gameObject.SetActive(false);
                if (GameStartButton != null)
                {
                    GameStartButton.transform.localScale = UnityUtilty.GetVector3Zero();
                }
            }
        }
    }
}
