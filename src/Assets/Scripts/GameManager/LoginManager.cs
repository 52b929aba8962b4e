using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 登录管理: 服务器列表,按平台选择的登录控制类,登录窗口的打开
/// </summary>
public class LoginManager : IDisposable, ManagerInterface
{
    /// <summary>
    /// 服务器列表(SDK或调试界面传入)
    /// </summary>
    private json_ServerList serverList;

    private LoginControlBase loginControl;

    /// <summary>
    /// 获得服务器列表后的通知
    /// </summary>
    public Action OnGetServerListScuess;

    /// <summary>
    /// 是否正在登录
    /// </summary>
    public bool IsLogining { get; set; }

    /// <summary>
    /// 当前平台的登录控制类: 新码板平台用RendaRexLoginControl,其它平台用CommonLoginControl
    /// </summary>
    public LoginControlBase LoginControl
    {
        get
        {
            if (loginControl == null)
            {
                if (GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN)
                {
                    loginControl = GameManager.GetInstance().UIControlManager.GetControl<RendaRexLoginControl>() as LoginControlBase;
                }
                else
                {
                    loginControl = GameManager.GetInstance().UIControlManager.GetControl<CommonLoginControl>() as LoginControlBase;
                }
            }
            return loginControl;
        }
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// 控制类随UIControlManager一起释放,返回登录时重新获取
    /// </summary>
    public void Dispose()
    {
        loginControl = null;
    }

    /// <summary>
    /// 打开登录窗口
    /// </summary>
    public void ShowLoginWindow()
    {
        LoginControl.OpenWindow();
    }

    /// <summary>
    /// 平台改变后更换已打开的登录窗口上的游戏标志
    /// </summary>
    public void ChangeGameLogo()
    {
        if (loginControl != null)
        {
            loginControl.ChangeGameLogo();
        }
    }

    /// <summary>
    /// 显示游戏版本号
    /// </summary>
    public void SetGameVersion(string version)
    {
        LoginControl.UpdateGameVersion(version);
    }

    /// <summary>
    /// 设置服务器列表(json数组)
    /// </summary>
    public void SetServerList(string json)
    {
        serverList = JsonMapper.ToObject<json_ServerList>(json);
        if (OnGetServerListScuess != null)
        {
            OnGetServerListScuess();
        }
    }

    public json_ServerList GetServerList()
    {
        return serverList;
    }

    /// <summary>
    /// 按服务器id查找服务器信息,没有时返回null
    /// </summary>
    public json_ServerList GetServerInfoById(string serverId)
    {
        if (serverList == null || string.IsNullOrEmpty(serverId))
        {
            return null;
        }
        foreach (json_ServerList serverInfo in serverList)
        {
            if (serverInfo.sid == serverId)
            {
                return serverInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// 可用的服务器: 上次登录的服务器,列表中没有时为推荐服务器(列表第一个)
    /// </summary>
    public json_ServerList GetAviableServerInfoById()
    {
        json_ServerList serverInfo = GetServerInfoById(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId());
        if (serverInfo == null && serverList != null && serverList.Count > 0)
        {
            serverInfo = serverList[0];
        }
        return serverInfo;
    }
}
