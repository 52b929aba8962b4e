using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;

using UnityEngine;

using LitJson;

enum ImageType
{
    JPG,
    PNG,
}

/// <summary>
/// LitJson maps JSON keys to these property names, so renaming a property stops that field from
/// being filled.
/// </summary>
class appInfo
{
    public string appName { get; set; }
    public string appDesc { get; set; }
    public string appVersion { get; set; }
    public string appPackageName { get; set; }
    public appInfo()
    {

    }
    /// <summary>
    /// Copies all four fields from obj. obj must not be null.
    /// </summary>
    public void Copy(appInfo obj)
    {
        appName = obj.appName;
        appDesc = obj.appDesc;
        appVersion = obj.appVersion;
        appPackageName = obj.appPackageName;
    }
}

/// <summary>
/// Bridge between the game and the native Android SDK. Outgoing calls go through methods on
/// UnityPlayer.currentActivity, and replies come back as JSON strings through OnGetMessage. Start
/// assigns the static sdkManager, so the instance members reached through it need this component to
/// have started first.
/// </summary>
public class Android_SDK_Manager : pvz_monobase
{
    const string pay_sucess = "pay_sucess";
    const string get_platform_success = "get_platform_success";
    const string get_platform_appver = "get_platform_appver";
    const string get_server_list_sucess = "get_server_list_sucess";
    const string get_server_list_failed = "get_server_list_failed";
    const string auth_failed = "auth_failed";
    const string auth_sucess = "auth_sucess";
    const string get_platform_userid_success = "get_platform_userid_success";
    const string pay_goods_list = "pay_goods_list";
    const string auth_logout = "auth_logout";
    /// <summary>
    /// The head matched here is "get_app_info", not the constant's name.
    /// </summary>
    const string get_appInfo_success = "get_app_info";



    /// <summary>
    /// The strings in this group are Java method names on the current activity, passed to jo.Call.
    /// Renaming one breaks the call at run time, not at compile time.
    /// </summary>
    const string and_loginout = "loginout";
    const string and_login = "login";
    const string and_getGoodsList = "getGoodsList";
    const string and_getPlatformUserId = "getPlatformUserId";
    const string and_getPlatform = "getPlatform";
    const string and_buy = "buy";
    const string and_getServerList = "getServerList";
    const string and_getAppInfo = "getAppInfo";
    const string and_share = "share";

    static json_SDKMessage sdkMessage;
    public static string ErrorCode;

    public static Android_SDK_Manager sdkManager;
    public static json_GoodsList jsonGoodsList;

    int requestServerListTimes = 0;
    string verifyUrl;

    public static string userId;

    public UILabel TestLable;

    delegate void WriteImageDelegate(string message, string path, string url);

    public static void ShowWebPage(string url, int refresh)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showWebPage", url, refresh);
                    }
                }
            }

        }
        catch (Exception e)
        {
            print(e.Message);
        }
    }

    /// <summary>
    /// This method has no try/catch, so exceptions from the native call reach the caller.
    /// </summary>
    public static void CleanAllNotifi()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("cleanAllNotifi");
                }
            }
        }
    }

    public static void PushNotification(string text, int time, int rep)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("pushNotification", text, time, rep);
                    }
                }
            }
        }
        catch (Exception e)
        {
            print(e.Message);
        }
    }

    public static void PPS_enterGame()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        try
                        {
                            jo.Call("enterGame");
                        }
                        catch (Exception e)
                        {
                            print(e.Message);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            print(e);
        }
    }

    /// <summary>
    /// This method has no platform check. Any failure is caught and printed.
    /// </summary>
    public static void PPS_createRole()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("createRole");
                }
            }
        }
        catch (Exception e)
        {
            print(e);
        }
    }

    /// <summary>
    /// This method has no platform check. Any failure is caught and logged.
    /// </summary>
    public static void Extends(int n)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("_extends", n);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public static void RateGame()
    {

    }

    /// <summary>
    /// Always returns true. The share runs later as a coroutine on sdkManager, so it must not be
    /// called before Start has run.
    /// </summary>
    public static bool PushMessageToWeiXinOrWeiBo(int typeId, string finalMsg, bool isWeiBo)
    {
        sdkManager.PushMessage(typeId, finalMsg);
        return true;
    }

    static IEnumerator WriteImage(Texture2D tex, ImageType imageType, string imagePath, float imageQuality, string message, string url, WriteImageDelegate finishWriteHandle)
    {
        if (tex == null)
            yield return null;
        if (string.IsNullOrEmpty(imagePath))
            yield return null;
        switch (imageType)
        {
            case ImageType.JPG:
                JPGEncoder encoder = null;
                try
                {
                    encoder = new JPGEncoder(tex, imageQuality);
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                // JPEG encoding is polled once per frame until done. PNG is encoded synchronously
                // below.
                while (!encoder.isDone)
                    yield return null;
                try
                {
                    File.WriteAllBytes(imagePath, encoder.GetBytes());
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
            case ImageType.PNG:
                try
                {
                    File.WriteAllBytes(imagePath, tex.EncodeToPNG());
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
        }
        // The callback runs even when encoding or writing failed, because those exceptions are
        // only printed.
        if (finishWriteHandle != null)
            finishWriteHandle(message, imagePath, url);
        else
            print("finishWriteHandle is nul...");
    }

    static string GetShareImageOSPath(string imageName, bool isScreenShot)
    {
        string path = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.OSXEditor:
                // Drops the last five characters, then cuts at the last '/', and appends "/tmp".
                // Example: "/proj/Assets" becomes "/proj/A", then "/proj/tmp". Platforms not
                // listed return an empty string.
                string finalPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
                finalPath = finalPath.Substring(0, finalPath.LastIndexOf('/')) + "/tmp";
                path = finalPath + "/" + imageName + ".jpg";
                break;
            case RuntimePlatform.Android:
                string finalPath1 = Application.persistentDataPath;
                // Every path gets a ".jpg" extension, whatever the image type.
                path = finalPath1 + "/" + imageName + ".jpg";
                break;
            case RuntimePlatform.IPhonePlayer:
                string realPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
                realPath = realPath.Substring(0, realPath.LastIndexOf('/')) + "/tmp";
                path = realPath + "/" + imageName + ".jpg";
                break;
        }
        return path;
    }

    public static string GetPushMessage(int typeId, ref string imagePath, ref string url, string finalMsg = "", string plantName = "", bool isFinalMessage = false)
    {
        string message = string.Empty;
        switch (typeId)
        {
            case 1:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo01", null, GameNameManager.GetGameName(), null, null, null);
                imagePath = GetShareImageOSPath("pvz_Reward", false);

                break;
            case 2:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo02");
                imagePath = GetShareImageOSPath("pvz_Screenshot", true);
                break;
            case 3:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo03", plantName, GameNameManager.GetGameName(),null,null, null);
                imagePath = GetShareImageOSPath("pvz_Screenshot", true);
                break;
            case 4:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo04", null, GameNameManager.GetGameName(), null, null, null);
                imagePath = GetShareImageOSPath("pvz_Screenshot", true);
                break;
            case 5:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo05", null, GameNameManager.GetGameName(), null, null, null);
                imagePath = GetShareImageOSPath("pvz_Vip", false);
                break;
            case 6:
                message = GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo07");
                imagePath = GetShareImageOSPath("pvz_Screenshot", true);
                break;
        }
        // "{1}" becomes the invite text when an invite code exists. Otherwise both "{1}" and "%2"
        // are removed.
        if (!string.IsNullOrEmpty(GameManager.GetInstance().PlayerManager.playerInfo.invite_code))
        {
            message = message.Replace("{1}", GameManager.GetInstance().LanguageManager.GetLanguageByName("@weibo06"));
        }
        else
        {
            message = message.Replace("{1}", string.Empty);
            message = message.Replace("%2", string.Empty);
        }
        if (isFinalMessage)
        {
            // This platform builds the share URL from two language entries joined with '&'. url is
            // set only when isFinalMessage is true.
            if (GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN)
            {
                url = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Rendarex_ShareURL1") + "&" + GameManager.GetInstance().LanguageManager.GetLanguageByName("@Rendarex_ShareURL2");
            }
            else
            {
               url = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShareURL");
            }


            return finalMsg;
        }
        // "{0}" is replaced with the invite code, which may be empty. A typeId outside 1–6 leaves
        // message empty and imagePath unchanged.
        return message.Replace("{0}", GameManager.GetInstance().PlayerManager.playerInfo.invite_code);
    }


    void PushMessage(int typeId, string finalMsg)
    {
        StartCoroutine(pushfeedwaitSec(typeId, finalMsg));
    }

    void WriteFinish(string message, string path, string url)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                jo.Call(and_share, message, path, url);
            }
        }
        catch (Exception e)
        {
            print(e);
        }
    }

    IEnumerator pushfeedwaitSec(int typeId, string finalMsg)
    {
        // ReadPixels copies from the rendered screen. Waiting for the end of the frame makes the
        // capture see the finished frame.
        yield return new WaitForEndOfFrame();
        string path = string.Empty;
        string url=null;
        // This call is used only for its side effects on path and url. With isFinalMessage true it
        // returns finalMsg unchanged.
        GetPushMessage(typeId, ref path, ref url, finalMsg, null, true);
        string message = finalMsg;
        if (typeId == 2 || typeId == 3 || typeId == 4)
        {
            try
            {
                // The capture is a 547×515 box scaled by ScreenScaleY and centred on screen.
                // Example: a scale of 2 on a 1920×1080 screen gives 1094×1030 read from (413, 25).
                int width = (int)(547 * GameManager.GetInstance().NGUIManager.ScreenScaleY);
                int height = (int)(515 * GameManager.GetInstance().NGUIManager.ScreenScaleY);
                Texture2D tex = new Texture2D((int)(547 * GameManager.GetInstance().NGUIManager.ScreenScaleY), (int)(515 * GameManager.GetInstance().NGUIManager.ScreenScaleY));
                tex.ReadPixels(new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height), 0, 0, false);
                tex.Apply();
                // The JPEG quality is 50. WriteFinish runs after the encoder finishes and the file
                // is written.
                sdkManager.StartCoroutine(WriteImage(tex, ImageType.JPG, path, 50, message,url, WriteFinish));
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        else
        {
            // pvz_Reward pvz_Vip
            string imageName = "pvz_Vip";
            // Type 1 uses the reward image. Every other type that reaches this branch uses the VIP
            // image.
            if (typeId == 1)
                imageName = "pvz_Reward";
            Texture2D tex = null;
            // A file already at the path is shared as-is and not rewritten.
            if (!File.Exists(path))
            {
                tex = Resources.Load("PVZ/texture/" + imageName) as Texture2D;
                sdkManager.StartCoroutine(WriteImage(tex, ImageType.JPG, path, 50, message,url, WriteFinish));
            }
            else
                WriteFinish(message, path, url);
        }
    }


    public static void LogOut()
    {
        try
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // In the Windows editor, this simulates the SDK's logout reply, so the auth_logout
                // case runs without a device.
                sdkManager.SendMessage("DoLoginMsg", "{\"head\":\"auth_logout\",\"body\":\"scuess\"}");
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, push notifications are turned off before the native logout is
                // requested.
                PushNotifySystem.BeginPushNotify(false);

                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_loginout);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void enterSocial()
    {
    }

    /// <summary>
    /// Shows the error, requests an SDK logout, and closes any loading screen that is open.
    /// </summary>
    void showError(string error)
    {
        GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(error);
        LogOut();
        if (GameManager.GetInstance().LoadingManager.IsLoading)
        {
            GameManager.GetInstance().LoadingManager.DestoryLoading();
        }
    }

    public static void Login(string serverSid)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_login, serverSid);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public static void LoginEx(string serverSid, int flags)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("loginEx", serverSid, flags);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void getGoodsList()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_getGoodsList);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void GetPlatformUserID()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_getPlatformUserId);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }


    }

    public static void getPlatform()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_getPlatform);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void buy(string productId)
    {
        Debug.LogError("------------" + productId);
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_buy, productId);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }


    }

    /// <summary>
    /// This overload has no platform check, unlike buy(productId). Any failure is caught and
    /// logged.
    /// </summary>
    public void buy(string productId, string playerLevel)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call(and_buy, productId, playerLevel);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void getServerList()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_getServerList);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public static void getAppInfo()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call(and_getAppInfo);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void DoLoginMsg(String msg)
    {
        Debug.LogError("message::::" + msg);
        try
        {
            sdkMessage = JsonMapper.ToObject<json_SDKMessage>(msg);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }

        // This check runs only after the parse attempt. If parsing fails and the message is not
        // one of these four, the switch reads whatever sdkMessage held before. If nothing has
        // parsed yet, it throws, and OnGetMessage catches that.
        if (msg == string.Empty || msg == null || msg == "error API" || msg=="none")
        {
            GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
            UnityUtilty.WaitToPlay(0.8f, delegate()
            {
                GameManager.GetInstance().BackToLoginScene();
            });
            return;
        }

        // Dispatches on the "head" field of the reply. The strings in the first constant group
        // must match the heads the native side sends, character for character.
        switch (sdkMessage.head)
        {
            case pay_sucess://购买成功
                // A purchase is followed up here only in the Windows editor or the iPhone player,
                // and only for the genuine-store platform. On Android this case does nothing.
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    if (AppleGenuineManager.isAppleGenuine && GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store)
                    {
                        List<NetRequestNode> requestNodeList = new List<NetRequestNode>();
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetFirstPayNetRequest());
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetRMBNetRequest());
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetMonthCardLeftTimeNetRequest());
                        GameManager.GetInstance().PlayerManager.SendRequestSameTime(requestNodeList);
                    }
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {

                    if (AppleGenuineManager.isAppleGenuine && GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store)
                    {
                        List<NetRequestNode> requestNodeList = new List<NetRequestNode>();
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetFirstPayNetRequest());
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetRMBNetRequest());
                        requestNodeList.Add(GameManager.GetInstance().PlayerManager.GetMonthCardLeftTimeNetRequest());
                        GameManager.GetInstance().PlayerManager.SendRequestSameTime(requestNodeList);

                    }
                }
                break;
            case get_platform_success: //平台信息
                GameManager.GetInstance().ChangePlateForm(sdkMessage.body);
                GameManager.GetInstance().LoginManager.ShowLoginWindow();

                UnityUtilty.throwMessage("start");
                break;
            case get_appInfo_success:
                try
                {
                    // Only appVersion is used from the app info.
                    appInfo app_info = JsonMapper.ToObject<appInfo>(sdkMessage.body);
                    if (app_info != null)
                        GameManager.GetInstance().LoginManager.SetGameVersion(app_info.appVersion);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("get_platform_appver::" + e.Message);
                }
                break;
            case get_server_list_sucess://区服信息
                GameManager.GetInstance().LoginManager.SetServerList(sdkMessage.body);
                requestServerListTimes = 0;
                break;
            case get_server_list_failed://区服信息

                // The counter starts at 0, so the first failure retries once (1 < 2). The second
                // failure shows the error (2 < 2 is false). Only a successful reply resets the
                // counter, so later failures go straight to the error box.
                if (++requestServerListTimes < 2)
                {
                    getServerList();
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_009"));
                }
                break;
            case auth_failed://登录失败
                
                if (GameManager.GetInstance().LoadingManager.IsLoading)
                {
                    GameManager.GetInstance().LoadingManager.DestoryLoading();
                }
                GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                UnityUtilty.WaitToPlay(0.8f, delegate()
                {
                    GameManager.GetInstance().BackToLoginScene();
                });
                break;
            case auth_sucess://登录成功
                {
                    // An empty body is treated as a failed login. showError also logs out of the
                    // SDK.
                    if (string.IsNullOrEmpty(sdkMessage.body))
                    {
                        showError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                        return;
                    }
                    if (GameManager.GetInstance().LoadingManager.IsLoading)
                    {
                        GameManager.GetInstance().LoadingManager.DestoryLoading();
                    }
                    try
                    {
                        AuthSucessData authSucessData = JsonMapper.ToObject<AuthSucessData>(sdkMessage.body);

                        if (authSucessData != null)
                        {
                            if (!string.IsNullOrEmpty(authSucessData.game_base_url))
                            {
                                // game_base_url is expected as "serverPath|chatAddress". A value
                                // without '|' makes paths[1] throw. The catch below handles that
                                // by showing the error and returning to login after 0.8 s.
                                string[] paths = authSucessData.game_base_url.Split(new char[] { '|' });
                                GameManager.GetInstance().NetWorkManager.SetNetWorkManagerPathAndPlateInfo(paths[0], authSucessData.game_tongji_id);
                                GameManager.GetInstance().ChatManager.ChatServerAddress = paths[1];
                                Debug.LogError("sdkMessage.body::" + sdkMessage.body);
                                Debug.LogError("server Path::" + GameManager.GetInstance().NetWorkManager.ServerPath);
                                Debug.LogError(" ChatServerAddress:::" + GameManager.GetInstance().ChatManager.ChatServerAddress);
                            }
                            else
                            {
                                Debug.LogError("the game base url is null.... please check it");
                            }
                        }

                        // If authSucessData is null, this line throws, and the same catch runs.
                        verifyUrl = authSucessData.loginurl;
                        Debug.LogError("loginurl::::" + verifyUrl);
                        GameManager.GetInstance().LoginManager.LoginControl.InitGameVerifyUrl(verifyUrl);

                        // The error box here does not stop the flow. GetPlatformUserID is still
                        // requested. That reply leads to CheckUserExist in the
                        // get_platform_userid_success case.
                        if (string.IsNullOrEmpty(GameManager.GetInstance().NetWorkManager.ServerPath) || string.IsNullOrEmpty(GameManager.GetInstance().ChatManager.ChatServerAddress) || GameManager.GetInstance().NetWorkManager.ServerPath == "keyIsEmpty" || verifyUrl == "keyIsEmpty" || GameManager.GetInstance().NetWorkManager.HostCode == "keyIsEmpty")
                        {
                            GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_011"));
                        }
                        GetPlatformUserID();
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError(e.Message);
                        GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                        UnityUtilty.WaitToPlay(0.8f, delegate()
                        {
                            GameManager.GetInstance().BackToLoginScene();
                        });
                    }
                    break;
                }
            case get_platform_userid_success://获得平台ID
                {
                    if (string.IsNullOrEmpty(sdkMessage.body))
                    {
                        showError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                        return;
                    }
                    GameManager.GetInstance().LoginManager.LoginControl.CheckUserExist(sdkMessage.body);
                    break;
                }
            case pay_goods_list://购买列表
                {
                    if (string.IsNullOrEmpty(sdkMessage.body))
                    {
                        showError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_004"));
                        return;
                    }
                    try
                    {
                        // The goods list is stored in the static field before LoginRequest is
                        // issued. If parsing fails, the exception is only logged and no login
                        // request is sent.
                        jsonGoodsList = JsonMapper.ToObject<json_GoodsList>(sdkMessage.body);
                        GameManager.GetInstance().LoginManager.LoginControl.LoginRequest();
                        GameManager.GetInstance().LoginManager.IsLogining = true;
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                    break;
                }
            case auth_logout://退出登录
                {
                    // Game settings are removed before returning to the login scene.
                    GameManager.GetInstance().GameSettingManager.RemoveGameSetting();
                    GameManager.GetInstance().BackToLoginScene();
                    break;
                }
        }

    }

    /// <summary>
    /// Entry point for native replies. Anything thrown while handling a message is caught here and
    /// printed together with the raw message.
    /// </summary>
    public void OnGetMessage(string message)
    {
        try
        {
            DoLoginMsg(message);
        }
        catch (System.Exception e)
        {
            print("Exception::" + e.Message + message);
        }
    }

    void Start()
    {

        try
        {
            // The platform request goes out before sdkManager is assigned. Its reply arrives later
            // as a message and leads to ShowLoginWindow.
            getPlatform();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }

        sdkManager = this;
        // The manager survives scene loads, so SDK replies still find this object after
        // BackToLoginScene.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Requires exactly two '|'-separated parts. "a|b" gives "a". "a|b|c" or "a" gives an empty
    /// string.
    /// </summary>
    private string GetServerPath(string ss)
    {
        string[] stringArray;
        stringArray = ss.Split(new char[] { '|' });
        if (stringArray.Length != 2)
        {
            Debug.LogError("Server path is error. " + ss);
            return string.Empty;
        }
        return stringArray[0];
    }

    /// <summary>
    /// Same rule as GetServerPath, but returns the second part. "a|b" gives "b".
    /// </summary>
    private string GetChatAddress(string ss)
    {
        string[] stringArray;
        stringArray = ss.Split(new char[] { '|' });
        if (stringArray == null || stringArray.Length != 2)
        {
            Debug.LogError("Chat address is error.");
            return string.Empty;
        }
        return stringArray[1];
    }
}
