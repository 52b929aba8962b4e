using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 聊天管理: 通过后台网络请求连接聊天服务器,定时拉取新消息交给ChatWindowControl,发送世界和私聊消息
/// </summary>
public class ChatManager : IDisposable, ManagerInterface
{
    /// <summary>
    /// 拉取新消息的间隔(秒)
    /// </summary>
    private const float pullMessageInterval = 5f;

    private string chatServerAddress = "http://chat.test.example";
    private UpdateEventParameter pullMessageEvent;
    private float pullMessageTime;
    private bool isPullingMessage;
    /// <summary>
    /// 已收到的最后一条消息序号
    /// </summary>
    private int lastMessageId;
    /// <summary>
    /// 聊天中出现过的玩家信息
    /// </summary>
    private Dictionary<int, PlayerDataClass.PlayerBaseInfo> chatPlayerInfos;
    /// <summary>
    /// 正在请求信息的玩家和请求返回后的回调
    /// </summary>
    private Dictionary<int, Action<PlayerDataClass.PlayerBaseInfo>> requestingPlayerInfos;

    /// <summary>
    /// 聊天服务器地址(SDK登录成功后设置)
    /// </summary>
    public string ChatServerAddress
    {
        get { return chatServerAddress; }
        set
        {
            if (!string.IsNullOrEmpty(value) && !value.StartsWith("http"))
            {
                value = "http://" + value;
            }
            chatServerAddress = value;
        }
    }

    /// <summary>
    /// 是否已连接聊天服务器
    /// </summary>
    public bool ChatServerConnected { get; private set; }

    public void Initialize()
    {
        chatPlayerInfos = new Dictionary<int, PlayerDataClass.PlayerBaseInfo>();
        requestingPlayerInfos = new Dictionary<int, Action<PlayerDataClass.PlayerBaseInfo>>();
        lastMessageId = 0;
        Login();
    }

    public void Dispose()
    {
        ChatServerConnected = false;
        if (pullMessageEvent != null)
        {
            GameManager.GetInstance().ReMoveUpdateEvent(pullMessageEvent);
            pullMessageEvent = null;
        }
        if (chatPlayerInfos != null)
        {
            chatPlayerInfos.Clear();
        }
        if (requestingPlayerInfos != null)
        {
            requestingPlayerInfos.Clear();
        }
    }

    /// <summary>
    /// 登录聊天服务器,成功后开始定时拉取消息
    /// </summary>
    public void Login()
    {
        SendChatRequest("/chat/Login", CreateChatHash(), (text) =>
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(text))
            {
                ChatServerConnected = true;
                if (pullMessageEvent == null)
                {
                    pullMessageTime = 0;
                    pullMessageEvent = new UpdateEventParameter(OnPullMessageUpdate);
                    GameManager.GetInstance().AddUpdateEvent(pullMessageEvent);
                }
                PullMessage();
            }
        });
    }

    /// <summary>
    /// 发送世界消息
    /// </summary>
    public void SendWorldMessage(string text)
    {
        Hashtable hash = CreateChatHash();
        hash.Add("channel", InputChannel.world.ToString());
        hash.Add("text", text);
        SendChatRequest("/chat/Send", hash, (result) =>
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(result))
            {
                PullMessage();
            }
        });
    }

    /// <summary>
    /// 发送私聊消息
    /// </summary>
    /// <param name="text">内容</param>
    /// <param name="toPlayerName">私聊对象的名字</param>
    /// <param name="showInMyChat">发送成功后是否在自己的聊天里显示这条消息(服务器只把私聊发给对方)</param>
    public void SendPrivateMessage(string text, string toPlayerName, bool showInMyChat)
    {
        Hashtable hash = CreateChatHash();
        hash.Add("channel", InputChannel.personal.ToString());
        hash.Add("to_name", toPlayerName);
        hash.Add("text", text);
        SendChatRequest("/chat/Send", hash, (result) =>
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(result) && showInMyChat)
            {
                string myId = GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString();
                AddMessageToChat(new Message(3, myId, toPlayerName, text));
            }
        });
    }

    /// <summary>
    /// 取得聊天中玩家的基本信息: 自己,好友或已取过的直接返回;否则向聊天服务器请求,返回null,请求完成后回调
    /// </summary>
    public PlayerDataClass.PlayerBaseInfo GetChatPlayerInfoById(int playerId, Action<PlayerDataClass.PlayerBaseInfo> onGetPlayerInfo)
    {
        PlayerDataClass.PlayerBaseInfo playerInfo;
        if (chatPlayerInfos.TryGetValue(playerId, out playerInfo))
        {
            return playerInfo;
        }
        if (GameManager.GetInstance().PlayerManager.playerInfo.player_ID == playerId)
        {
            return GameManager.GetInstance().PlayerManager.playerInfo;
        }
        playerInfo = GameManager.GetInstance().Friendmanager.GetFriendBaseInfo(playerId);
        if (playerInfo != null)
        {
            chatPlayerInfos[playerId] = playerInfo;
            return playerInfo;
        }
        if (requestingPlayerInfos.ContainsKey(playerId))
        {
            requestingPlayerInfos[playerId] += onGetPlayerInfo;
            return null;
        }
        requestingPlayerInfos.Add(playerId, onGetPlayerInfo);
        Hashtable hash = CreateChatHash();
        hash.Add("id", playerId);
        SendChatRequest("/chat/PlayerInfo", hash, (text) =>
        {
            Action<PlayerDataClass.PlayerBaseInfo> onGet;
            if (!requestingPlayerInfos.TryGetValue(playerId, out onGet))
            {
                return;
            }
            requestingPlayerInfos.Remove(playerId);
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(text))
            {
                PlayerDataClass.PlayerBaseInfo info = JsonMapper.ToObject<PlayerDataClass.PlayerBaseInfo>(text);
                chatPlayerInfos[playerId] = info;
                if (onGet != null)
                {
                    onGet(info);
                }
            }
        }, () => requestingPlayerInfos.Remove(playerId));
        return null;
    }

    private void OnPullMessageUpdate()
    {
        pullMessageTime += Time.deltaTime;
        if (pullMessageTime >= pullMessageInterval)
        {
            PullMessage();
        }
    }

    /// <summary>
    /// 拉取上次之后的新消息
    /// </summary>
    private void PullMessage()
    {
        if (isPullingMessage)
        {
            return;
        }
        isPullingMessage = true;
        pullMessageTime = 0;
        Hashtable hash = CreateChatHash();
        hash.Add("last_id", lastMessageId);
        SendChatRequest("/chat/GetMessages", hash, (text) =>
        {
            isPullingMessage = false;
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(text))
            {
                ChatMessageData data = JsonMapper.ToObject<ChatMessageData>(text);
                if (data.messages == null)
                {
                    return;
                }
                foreach (Message message in data.messages)
                {
                    if (message.id > lastMessageId)
                    {
                        lastMessageId = message.id;
                        AddMessageToChat(message);
                    }
                }
            }
        });
    }

    private void AddMessageToChat(Message message)
    {
        ChatWindowControl chatControl = GameManager.GetInstance().UIControlManager.GetControl<ChatWindowControl>() as ChatWindowControl;
        if (chatControl != null)
        {
            chatControl.AddNormalMessage(message);
        }
    }

    private Hashtable CreateChatHash()
    {
        Hashtable hash = new Hashtable();
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        hash.Add("player_id", GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
        return hash;
    }

    /// <summary>
    /// 向聊天服务器发后台请求;网络失败时停止拉取消息,断开连接并在聊天窗口提示
    /// </summary>
    private void SendChatRequest(string path, Hashtable hash, Action<string> onScuess, Action onError = null)
    {
        GameManager.GetInstance().NetWorkManager.NetRequestInBackGround(ChatServerAddress + path, hash, onScuess, (error) =>
        {
            Debug.LogError("chat request " + path + " error:" + error);
            if (onError != null)
            {
                onError();
            }
            isPullingMessage = false;
            if (pullMessageEvent != null)
            {
                GameManager.GetInstance().ReMoveUpdateEvent(pullMessageEvent);
                pullMessageEvent = null;
            }
            if (ChatServerConnected)
            {
                ChatServerConnected = false;
                ChatWindowControl chatControl = GameManager.GetInstance().UIControlManager.GetControl<ChatWindowControl>() as ChatWindowControl;
                if (chatControl != null && chatControl.CheckChatWindowIsOpen())
                {
                    chatControl.AddWarningMessage(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends19"));
                }
            }
        });
    }
}

/// <summary>
/// 拉取聊天消息的返回数据
/// </summary>
public class ChatMessageData : NetExcepitonData
{
    public List<Message> messages;
}
