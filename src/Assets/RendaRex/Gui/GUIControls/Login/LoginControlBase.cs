/*
 * Drives login, registration and the first data load. Each web request is sent through
 * NetWorkManager under a numeric ID, and EventNetMessage dispatches each reply by that ID: 354
 * checks the user, 355 verifies the login, 356 registers, 357 checks a nickname and 358 returns a
 * cookie. A reply that carries pvz_ios_cookie stores the cookie, then asks ConfigManager to check
 * for config updates with StartGameInitLoad as the continuation. StartGameInitLoad initializes the
 * game managers and sends the warehouse, player and friend data requests, each counting down
 * initCount; at zero the main window opens and the login window closes. playerId and verifyUrl are
 * set by earlier calls and read by RegisterUserInfo, so a login or user check comes before
 * registration.
 */
using System;
using System.Collections;
using LitJson;
using System.Text.RegularExpressions;
using UnityEngine;

public class LoginControlBase : ControlBase
{
    protected LoginBaseWindow loginWindow;
    protected RegisterWindow registerWindow;
    /// <summary>
    /// Release verification query. InitGameVerifyUrl replaces it, RegisterUserInfo appends nickname
    /// and face parameters to it, and DebugRegisterPlayer prefixes ServerPath to it.
    /// </summary>
    string verifyUrl = "/openapi/index_android.php?userid=GFAN_00000000&nickname=&face=&time=1405922215&inviteuser=0&callback=GFAN_00000000&sig=SIG_PLACEHOLDER&sig2=SIG_PLACEHOLDER&vip=0&isfangchenmi=0&platform=GFAN&bi_platform_id=49&os=android&version=4.1.1&os=1&deviceid=DEVICE_ID_PLACEHOLDER";
    /// <summary>
    /// 初始化游戏时用于计数startInutGame中的加载项
    /// </summary>
    int initCount = 0;
    /// <summary>
    /// 用于初始化游戏时添加统计数据值同步
    /// </summary>
    object lockObj = new object();
    /// <summary>
    /// Set by CheckUserExist and LoginInDebug. It is saved as the last player name after a
    /// successful 355 reply and sent as plant_id by debug registration.
    /// </summary>
    string playerId = null;
    /// <summary>
    /// Read only in the failed-registration branch, where false makes the control call LoginRequest
    /// again.
    /// </summary>
    bool isLoginAgain = false;
    public LoginControlBase() : base() { }
    /// <summary>
    /// Returns the runtime type name, so a subclass such as RendaRexLoginControl reports its own
    /// name; the base result is discarded.
    /// </summary>
    public override string GetControlName()
    {
        base.GetControlName();
        return this.GetType().ToString ();
    }

    protected override void Init()
    {
        // Without this flag, replies to the requests created here would not reach EventNetMessage.
        this.NeedRecieveNetMessage = true;
        base.Init();
    }
    /// <summary>
    /// 初始化web验证的url地址
    /// </summary>
    /// <param name="url"></param>
    public void InitGameVerifyUrl(string url)
    {
        this.verifyUrl = url;
    }
    /// <summary>
    /// 检测用户是否存在
    /// </summary>
    public void CheckUserExist(string userId)
    {
        this.playerId = userId;
        // Sends userid to ExistsUser as request 354. The 354 branch of EventNetMessage opens the
        // register window when is_exist is 0 and otherwise asks the Android SDK for the goods
        // list.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/api/ExistsUser";
        Hashtable data = new Hashtable();
        data.Add("userid", userId);

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.CreateNetNode(GameManager
            .GetInstance().LoginManager.LoginControl, "Login_CheckPlayerExist", 354, url, data);
        // Runs request 354 without the full-screen loading overlay.
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// Debug下登录
    /// </summary>
    private void LoginInDebug()
    {
        // Debug-only login that reads the email and password from the debug server panel, saves
        // the chosen server path first, and sends request 355.
        if (this.loginWindow == null)
        {
            UnityEngine.Debug.LogError("login widow is null");
            return;
        }
        // The panel is found lazily among the login window's children and then cached on the
        // window.
        if (this.loginWindow.DebugChooseServerPath == null)
        {
            this.loginWindow.DebugChooseServerPath = this.loginWindow.GetComponentInChildren<WindowChooseServerPathForDebug>();
        }
        this.loginWindow.DebugChooseServerPath.SaveServerPath();
        string url;
        string tmpMail = WWW.EscapeURL(this.loginWindow.DebugChooseServerPath.nameInput.label.text);
        string tmpPassword = WWW.EscapeURL(this.loginWindow.DebugChooseServerPath.inputPassword.label.text);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        tmpMail = Regex.Replace(tmpMail, @"[^a-zA-Z0-9]^\w", string.Empty);
        // The password keeps only ASCII letters and digits, and the filtered values are written
        // back into the inputs so the player sees what was sent.
        tmpPassword = Regex.Replace(tmpPassword, @"[^a-zA-Z0-9]", string.Empty);
        this.loginWindow.DebugChooseServerPath.nameInput.label.text = tmpMail;
        this.loginWindow.DebugChooseServerPath.inputPassword.label.text = tmpPassword;
        // With both fields filled, the account login URL carrying HostCode is used; if either
        // field is empty, a fixed verification query is sent instead.
        if (!string.IsNullOrEmpty(tmpMail) && !string.IsNullOrEmpty(tmpPassword))
        {
            url = "http://www.lorbebex.com/index.php/interface/loginios?email=" + tmpMail + "&password=" + tmpPassword + "&host=" + GameManager.GetInstance().NetWorkManager.HostCode;
        }
        else
        {
            url = "http://s20.pps.ios.lorbebex.com/openapi/index_android.php?userid=00000000&nickname=&face=deviceos%3Dios&time=1415776231&inviteuser=0&callback=00000000&sig=SIG_PLACEHOLDER&sig2=SIG_PLACEHOLDER&vip=0&isfangchenmi=0&OS=IOS&version=6.0.1";
        }
        this.playerId = tmpMail;
        // The filtered password is stored as the last password before the reply arrives.
        GameManager.GetInstance().GameSettingManager.SetGameLastPassWord(tmpPassword);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.CreateNetNode(this, "Login_VerifyServer", 355, url);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 通过web验证密码
    /// </summary>
    public void LoginRequest()
    {
        // Removes any open loading screen so the login request starts from a clean state. Debug
        // builds then go through the debug panel, and release builds send request 355 to
        // verifyUrl.
        if (GameManager.GetInstance().LoadingManager.IsLoading)
            GameManager.GetInstance().LoadingManager.DestoryLoading();
        if (UnityEngine.Debug.isDebugBuild)
        {
            this.LoginInDebug();
        }
        else
        {
            // An empty verifyUrl shows an error message and calls BackToLoginScene.
            if (string.IsNullOrEmpty(this.verifyUrl))
            {
                GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                GameManager.GetInstance().BackToLoginScene();
            }
            Debug.LogError("loging......................");
            // The node is created before the list is cleared and is then added explicitly, so it
            // is the only queued request when the list begins.
            NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(this, "Login_VerifyServer", 355, this.verifyUrl, null);
            GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(true);
            GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
            GameManager.GetInstance().NetWorkManager.AddNetNodeToList (netNode);
            GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        }
        
    }
    

    /// <summary>
    /// 通过web注册用户信息
    /// </summary>
    /// <param name="playerName">角色名</param>
    /// <param name="playerLogoId">角色头象</param>
    /// <param name="CheckRegisterUserEventHandle">反问注册后的处理</param>
    public void RegisterUserInfo(string playerName, string playerLogoId, Action<object> CheckRegisterUserEventHandle, Action<object> OnRegisterUserFail)
    {
        // Both branches send request 356 and attach the caller's handlers. The 356 branch of
        // EventNetMessage calls the finish handler with true on success or false on failure.
        string url = null;
        NetRequestNode netNode = null;
        if (Debug.isDebugBuild)        
        {
            // Debug URL built from playerId, the face ID and the nickname. For example, playerId
            // "abc", logo "5" and name "Tom" give ServerPath followed by
            // /pvz/index.php/wuhan/CreateTestRole?plant_id=abc&fid=5&nickname=Tom.
            url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/wuhan/CreateTestRole?plant_id=" + this.playerId + "&fid=" + playerLogoId + "&nickname=" + playerName;
                
                UnityEngine.Debug.LogError("url" + url);
            netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode("Login_RegisterPlayerInfo", 356, url);
        }
        else
        {
            // In release, the same verification query is reused with yk_nickname and yk_face
            // appended, and the network error display is turned off for this node.
            url = this.verifyUrl + "&yk_nickname=" + playerName + "&yk_face=" + playerLogoId;
            netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode (
                      GameManager.GetInstance().LoginManager.LoginControl, "Login_RegisterPlayerInfo", 356, url);
            netNode.NeedShowError = false;
        }
        netNode.onLoadRequestFinish = CheckRegisterUserEventHandle;
        netNode.onLoadRequestError = OnRegisterUserFail;

        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList(netNode);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
        
    }
    /// <summary>
    /// 检测玩家昵称是否存在
    /// </summary>
    /// <param name="nickName">玩家昵称</param>
    public void CheckPlayerNickNameExist(string nickName, Action<object> CheckUserIdEventHandle)
    {
        // Sends request 357 with the nickname. The 357 branch passes true to the handler when the
        // name is taken; otherwise it opens the register window and passes false.
        string url = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/api/ExistsUser";
        Hashtable data = new Hashtable();
        data.Add("nickname", nickName);
        NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(GameManager
            .GetInstance().LoginManager.LoginControl, "Login_CheckNameExist", 357, url, data);
        netNode.onLoadRequestFinish = CheckUserIdEventHandle;
        
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.AddNetNodeToList (netNode);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }
    /// <summary>
    /// Runs when a 355 reply fails the data check. In debug builds it prefixes ServerPath to
    /// verifyUrl and opens the register window.
    /// </summary>
    private void DebugRegisterPlayer()
    {
        UnityEngine.Debug.LogError("login fail...............................");
        if (Debug.isDebugBuild)
        {
            verifyUrl = GameManager.GetInstance().NetWorkManager.ServerPath + verifyUrl;
    
            registerWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RegisterWindow>("RegisterWindow");                
        }
    }
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        // In every branch, JSON is parsed only after CheckNetDataException accepts the reply.
        base.EventNetMessage(netNode,state);
        if (netNode.ID == 354)
        {
            Debug.LogError("id:::" + netNode.ID + "   " + netNode.URL + "   " + netNode.netNode.text);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Without the Android SDK manager the reply is dropped, so neither the register
                // window nor the goods list appears.
                if (Android_SDK_Manager.sdkManager == null)
                {
                    UnityEngine.Debug.LogError("Android_SDK_Manager.sdkManager  is null");
                    return; 
                }
              
                ExistPlayerData playerMsg = JsonMapper.ToObject<ExistPlayerData>(netNode.netNode.text);
                // is_exist 0 means there is no account yet, so registration is offered.
                if (playerMsg.is_exist == 0)
                {
                    this.registerWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RegisterWindow>("RegisterWindow");
                }
                else
                {
                    UnityEngine.Debug.LogError("exist player...");
                    Android_SDK_Manager.getGoodsList();
                }
            }
            else
            {
                Debug.LogError("check net data fail................"); //检测异常数据
            }
        }
        else if (netNode.ID == 355)
        {
            UnityEngine.Debug.LogError("login return:::");

            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // A pvz_ios_cookie field marks a successful login. The cookie is stored on
                // NetWorkManager, configs are checked with StartGameInitLoad as the continuation,
                // and playerId is saved as the last player name.
                CookieData data = JsonMapper.ToObject<CookieData>(netNode.netNode.text);

                if (netNode.JsonData.ContainsKey("pvz_ios_cookie"))
                {
                    GameManager.GetInstance().NetWorkManager.PVZ_Cookie = data.pvz_ios_cookie;
                    GameManager.GetInstance().ConfigManager.CheckConfigsUpdate(StartGameInitLoad);
                    
                    GameManager.GetInstance().GameSettingManager.SetGameLastPlayerName (this.playerId);
                }
                else
                {
                    UnityEngine.Debug.LogError("not exist cookie::::" + netNode.netNode.text);
                }
                
            }
            else
            {
                // A rejected login falls back to registration in debug builds.
                this.DebugRegisterPlayer();
            }
        }
        else if (netNode.ID == 356)//注册玩家信息
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                UnityEngine.Debug.LogError("netNode.FormatResultText");
                // All success handling sits behind the finish-handler check: the handler gets
                // true, an included cookie starts loading the same way as a 355 reply, and the
                // goods list is requested when the SDK manager exists.
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(true);
                    
                    if (netNode.JsonData.ContainsKey("pvz_ios_cookie"))
                    {
                        GameManager.GetInstance().NetWorkManager.PVZ_Cookie = netNode.JsonData["pvz_ios_cookie"].Str;
                        GameManager.GetInstance().ConfigManager.CheckConfigsUpdate(StartGameInitLoad);
                    }
                    if (Android_SDK_Manager.sdkManager == null)
                    {                     
                        return;
                    }
                    Android_SDK_Manager.getGoodsList();
                }
            }
            else
            {
                // A failed registration retries the login while isLoginAgain is false, then
                // reports false to the handler.
                if(!this.isLoginAgain)
                this.LoginRequest();
                netNode.onLoadRequestFinish(false);
            }

        }
        else if (netNode.ID == 357)
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {                
                if (netNode.JsonData.ContainsKey("is_exist"))
                {
                    int isExist = 0;
                
                    // is_exist may arrive as a string or a number, so "1" and 1 both give 1. Any
                    // other type leaves isExist at 0, which is treated as a free name.
                    if (netNode.JsonData["is_exist"].Type == JSONValueType.String)
                    {
                        isExist = UnityUtilty.ConvertData<int>(netNode.JsonData["is_exist"].Str);
                    }
                    else if (netNode.JsonData["is_exist"].Type == JSONValueType.Number)
                    {
                        isExist = (int)netNode.JsonData["is_exist"].Number;
                    }
                    if (isExist == 1)
                    {
                        netNode.onLoadRequestFinish(true);
                    }
                    else
                    {
                        this.registerWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RegisterWindow>("RegisterWindow");
                             
                        netNode.onLoadRequestFinish(false);
                    }
                }
            }            
        }
        else if (netNode.ID == 358)//注册玩家信息
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
            {
                // Request 358 is handled like a 355 login reply; without a cookie the handler
                // receives false.
                if (netNode.JsonData.ContainsKey("pvz_ios_cookie"))
                {
                    UnityEngine.Debug.LogError(netNode.netNode.url);
                   GameManager.GetInstance().NetWorkManager.PVZ_Cookie = netNode.JsonData["pvz_ios_cookie"].Str;
                    GameManager.GetInstance().ConfigManager.CheckConfigsUpdate(StartGameInitLoad);
                }
                else
                {
                    netNode.onLoadRequestFinish(false);               
                }
            }
        }
    }
    
    private void InitGameConfigs()
    {
        // Sets up the tool, organism, task and monster managers and the player's grade info before
        // any player data is requested.
        GameManager.GetInstance().ToolManager.Initialize(); 
        GameManager.GetInstance().OrganismManager.Initialize();
        GameManager.GetInstance().TaskManager.Initialize();
        GameManager.GetInstance().MonsterManager.Initialize();   
        GameManager.GetInstance().PlayerManager.InitPlayerGardeInfo();
    }
    /// <summary>
    /// 开始游戏前初始化游戏配置信息
    /// </summary>    
    private void StartGameInitLoad()
    {
        this.InitGameConfigs();
        // initCount is the number of finish callbacks that must arrive before
        // OnCompleteInitLoading runs. It is reset here so each login starts a fresh countdown.
        this.initCount = 2;
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        BetterList<NetRequestNode> tmpReqlist = new BetterList<NetRequestNode>();
        // Each manager builds its own request node.
        NetRequestNode wareHouseNode = GameManager.GetInstance().WareHouseManager.CreateGetWareHouseAllDataRequestNode();        
        NetRequestNode playerAllInfoNode = GameManager.GetInstance().PlayerManager.CreateGetPlayerAllInfoRequestNode();//玩家数据
        NetRequestNode friendNode = GameManager.GetInstance().Friendmanager.CreateGetAllFriendInfoRequestNode();//好友列表

        tmpReqlist.Add(wareHouseNode);       
        tmpReqlist.Add(playerAllInfoNode);
        tmpReqlist.Add(friendNode);
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(true);       
        // ResourceReady stays false until OnCompleteInitLoading sets it back to true.
        GameManager.GetInstance().NetWorkManager.ResourceReady = false;
        GameManager.GetInstance().LoadingManager.SetNeedDestroyLoadWindowOnFinishLoading(true);
        GameManager.GetInstance().LoadingManager.ResetLoadProcessBar();
        foreach (NetRequestNode node in tmpReqlist)
        {
            // += keeps any finish handler the creating manager already attached and adds the
            // countdown after it.
            node.onLoadRequestFinish += CheckGameInitLoadingComplate;          
        }
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();        
    }
    /// <summary>
    /// 检测游戏开始前的数据加载是否完成
    /// </summary>
    /// <param name="node"></param>
    private void CheckGameInitLoadingComplate(object node)
    {
        lock(this.lockObj)
        {
            // Worked case: with initCount set to 2, the first callback leaves 1 and the second
            // leaves 0, which triggers OnCompleteInitLoading.
            this.initCount--;
        }
        if(this.initCount == 0)
        {
            this.OnCompleteInitLoading();
        }
    }
    /// <summary>
    /// 完成开始游戏的预加载
    /// </summary>
    private void OnCompleteInitLoading()
    {
        // Marks resources ready, opens the main window through its registered control, closes the
        // login window and clears LoginManager.IsLogining.
        GameManager.GetInstance().NetWorkManager.ResourceReady = true;
        MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl(typeof(MainWindowControl).ToString()) as MainWindowControl;
        mainWinControl.OpenWindow();
        this.CloseWindow();
        GameManager.GetInstance().LoginManager.IsLogining = false;
    }
    /// <summary>
    /// 更新游戏版本号
    /// </summary>
    /// <param name="version"></param>
    public void UpdateGameVersion(string version)
    {
        // Version updates that arrive before OpenWindow are ignored.
        if(this.loginWindow != null)
        {
            this.loginWindow.SetGameVersion(version);
        }
    }

    protected override void OnReciveUIEvent(NGUIMessage message)
    {
        base.OnReciveUIEvent(message);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        // Opens the window named by WindowName, which subclasses set in Init. The window is kept
        // for CloseWindow, ChangeGameLogo and UpdateGameVersion.
        this.loginWindow = GameManager.GetInstance().NGUIManager.OpenWindow<LoginBaseWindow>(this.WindowName);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Uses the loginWindow stored by OpenWindow.
        this.loginWindow.DestoryLoginWindow();
    }


    public void ChangeGameLogo()
    {
        this.loginWindow.ChangeGameLogo();
    }
    public override void Dispose ()
    {
        base.Dispose ();
    }
}
