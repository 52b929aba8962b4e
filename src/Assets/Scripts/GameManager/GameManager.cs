using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using System.Text;
public class GameManager : MonoBehaviour,IDisposable,ManagerInterface
{
    private static GameManager instance = null;
    public pvz_plantform PlateForm;
	private ConfigManager configManager;
    private OrganismManager organismManager;
    private ToolManager toolManager;
    private WareHouseManager wareHouseManager;
    private NetworkManager netWorkManager;
    private NGUIManager nGUIManager;
    private WindowEventManager windowEventManager;
    private ExcepitonManager excepitonManager;
    private LanguageManager languageManager;
    private UIControlManager uiControlManager;
    private AudioManager audioManager;
    private LoadingManager loadingManager;
    private LoginManager loginManager;
    private NewPlayerGuideManager newplayerManager;
    private GameSettingManager gameSettingManager;
    private PlayerManager playerManager;
    private ChatManager chatManager;
    private ToolExchangeManager toolExchangeManager;
    private TaskManager taskManager;
    private CaveManager caveManager;
    private VipInfoManager vipInfoManager;
    private FriendManager friendManager;
    private BattleManager battleManager;
    private ShopManager shopManager;
    private MonsterManager monsterManager;
    private FellowshipManager fellowshipMananger;
    private FuBenMangaer fubenMangaer;
    private SoulTalentManager soulTalentManager;
    private List   <ManagerInterface> managers;
    public bool IsDebug;
    public Action OnUpdateHandle;
    public Action OnFixedUpdateHandle;
    public Action OnDestoryHandle;
    bool isCleanMomerying=false;
    public FuBenMangaer FuBenManager{
        get{
            if(fubenMangaer==null)
            {
                fubenMangaer=new FuBenMangaer();
                managers.Add(fubenMangaer);
            }
            return fubenMangaer;
        }
    }
    public FellowshipManager FellowshipMananger
    {
        get
        {
            if (fellowshipMananger == null)
            {
                fellowshipMananger = new FellowshipManager();
                managers.Add(fellowshipMananger);
            }
            return fellowshipMananger;   
        }
    }
    public ToolExchangeManager ToolExchangeManager{
		get{
			if(toolExchangeManager==null)
			{
				toolExchangeManager=new ToolExchangeManager();
				managers.Add(toolExchangeManager);
			}
			return toolExchangeManager;
		}
	}
    public MonsterManager MonsterManager
    {
        get
        {
            if (monsterManager == null)
            {
                monsterManager = new MonsterManager();
                managers.Add(monsterManager);
            }
            return monsterManager;
            
        }
    }
    public BattleManager BattleManager
    {
        get
        {
            if (battleManager == null)
            {
                battleManager = new BattleManager();
                managers.Add(battleManager);
            }
            return battleManager;
        }
    }
    public ShopManager ShopManager{
        get{
            if(shopManager==null)
            {
                shopManager=new ShopManager();
               managers.Add(shopManager);
            }
            return shopManager;
        }
    }
    public FriendManager Friendmanager{
        get{
            if(friendManager==null)
            {
                friendManager=new FriendManager();
                managers.Add(friendManager);
            }
            return friendManager;
        }
    }
    public CaveManager CaveManager{
        get{
            if(caveManager==null)
            {
                caveManager=new CaveManager();
                managers.Add(caveManager);
            }
            return caveManager;
        }
    }
    public ChatManager ChatManager{
		get{
			if(chatManager==null)
			{
                chatManager = new ChatManager();
				managers.Add(chatManager);
			}
			return chatManager;
		}
	}
    public PlayerManager PlayerManager{
		get{
			if(playerManager==null)
			{
                playerManager = new PlayerManager();
				managers.Add(playerManager);
			}
			return playerManager;
		}
	}
     public GameSettingManager GameSettingManager{
        get{
            if(gameSettingManager==null)
            {
                gameSettingManager=new GameSettingManager();
                managers.Add(gameSettingManager);
            }
            return gameSettingManager;    
        }
    }
    public ConfigManager ConfigManager{
        get{
           if(configManager==null){
               configManager=new ConfigManager();
               managers.Add(configManager);
           }
           return configManager;
       }
    }
    public OrganismManager OrganismManager{
        get{
            if(organismManager==null)
            {
                organismManager=new OrganismManager();
                managers.Add(organismManager);
            }
            return organismManager;
        }
    }
    public ExcepitonManager ExcepitonManager
    {
        get
        {
            if (excepitonManager == null)
            {
                excepitonManager = new ExcepitonManager();
                managers.Add(excepitonManager);
            }
            return excepitonManager;
        }
    }
    public ToolManager ToolManager{
        get{
            if(toolManager==null){
                toolManager=new ToolManager();
                managers.Add(toolManager);
            }
            return toolManager;
        }
    }
    public WareHouseManager WareHouseManager{
        get{
            if(wareHouseManager==null){
                wareHouseManager=new WareHouseManager();
                managers.Add(wareHouseManager);
            }
            return wareHouseManager;
        }
    }
    public LanguageManager LanguageManager{
        get{
            if(languageManager==null){
                languageManager=new LanguageManager();
                managers.Add(languageManager);
            }
            return languageManager;
        }
    }
    public UIControlManager UIControlManager{
        get{
            if(uiControlManager==null){
                uiControlManager=new UIControlManager();
                managers.Add(uiControlManager);
            }
            return uiControlManager;
        }
    }
    public NGUIManager NGUIManager{
        get{
            if(nGUIManager==null){
                nGUIManager=new NGUIManager();
                managers.Add(nGUIManager);
            }
            return nGUIManager;
        }
    }
    public NetworkManager NetWorkManager
    {
        get
        {
            if (netWorkManager == null)
            {
                netWorkManager = gameObject.GetComponent<NetworkManager>();
                managers.Add(netWorkManager);
            }
            return netWorkManager;
        }
    }
    public WindowEventManager WindowEventManager
    {
        get
        {
            if (windowEventManager == null)
            {
                windowEventManager = new WindowEventManager();
                managers.Add(windowEventManager);
            }
            return windowEventManager;
        }
    }
    public AudioManager AudioManager{
        get{
            if(audioManager==null){
                audioManager=new AudioManager();
                managers.Add(audioManager);
            }
            return audioManager;
        }
    }
    public LoginManager LoginManager
    {
        get
        {
            if (loginManager == null)
            {
                loginManager = new LoginManager();
                managers.Add(loginManager);
            }
            return loginManager;
        }
    }
    public LoadingManager LoadingManager
    {
        get
        {
            if (loadingManager == null)
            {
                loadingManager = new LoadingManager();
                managers.Add(loadingManager);
            }
            return loadingManager;
        }
    }
    public VipInfoManager VipInfoManager
    {
        get
        {
            if (vipInfoManager == null)
            {
                vipInfoManager = new VipInfoManager();
                managers.Add(vipInfoManager);
            }
            return vipInfoManager;
        }
    }
    public NewPlayerGuideManager NewPlayerGuideManager
    {
        get
        {
            if (newplayerManager == null)
            {
                newplayerManager = new NewPlayerGuideManager();
                managers.Add(newplayerManager);
            }
            return newplayerManager;
        }
    }
    public TaskManager TaskManager
    {
        get
        {
            if (taskManager == null)
            {
                taskManager = new TaskManager();
                managers.Add(taskManager);
            }
            return taskManager;
        }
    }
    public SoulTalentManager SoulTalentManager
    {
        get
        {
            if (soulTalentManager == null)
            {
                soulTalentManager = new SoulTalentManager();
                managers.Add(soulTalentManager);
            }
            return soulTalentManager;
        }
    }
    private List<UpdateEventParameter> DoUpdateEvent;
    public static GameManager GetInstance()
    {
       return instance;
    }
    public void Dispose()
    {
        if (managers != null)
        {
            foreach (ManagerInterface mt in managers)
            {
                mt.Dispose();
            }
        }
       
    }
    void OnUpdate() {
        if (OnUpdateHandle != null)
            OnUpdateHandle();
	}

    void FixedUpdate(){
        if (OnFixedUpdateHandle != null)
            OnFixedUpdateHandle();
    }
    private void Update()
    {
      
        OnUpdate();
        if (DoUpdateEvent != null)
        {
            for (int i = DoUpdateEvent.Count - 1; i >= 0; i--)
            {
                if (DoUpdateEvent[i]!=null && DoUpdateEvent[i].IsLive)
                {
                    DoUpdateEvent[i].UpdateEvent();
                }
                else
                {
                    DoUpdateEvent.RemoveAt(i);
                }
            }
        }
    }
    public void ReMoveUpdateEvent(UpdateEventParameter updateEvent)
    {
        if (updateEvent != null)
        {
            if (this.DoUpdateEvent.Contains(updateEvent))
            {
                updateEvent.IsLive = false;
            }
        }
    }
    public void AddUpdateEvent(UpdateEventParameter updateEvent)
    {
        if (updateEvent != null)
        {
            if (!this.DoUpdateEvent.Contains(updateEvent))
            {
                updateEvent.IsLive = true;
                this.DoUpdateEvent.Add(updateEvent);
            }
        }
    }
    void OnDestroy()
    {
        if (OnDestoryHandle != null)
            OnDestoryHandle();
        instance = null;
    }
	// Use this for initialization
	void Awake () {
		instance=this;
        managers=new List<ManagerInterface>();
        DoUpdateEvent = new List<UpdateEventParameter>();
	}
    void Start()
    {
        ShowLoginWindowInEditor();
    }
    public void Initialize()
    {
        this.LanguageManager.Initialize();
        this.ConfigManager.Initialize();
        this.NGUIManager.Initialize();
        this.GameSettingManager.Initialize();
        this.AudioManager.Initialize();
        this.UIControlManager.Initialize();
        this.ExcepitonManager.Initialize();
        this.WareHouseManager.Initialize();
        this.PlayerManager.Initialize();
    }
    private void ShowLoginWindowInEditor()
    {
        Initialize();
        this.LoginManager.ShowLoginWindow();
    }

    public void BackToLoginScene()
    {
        Dispose();
        Initialize();
        GameManager.GetInstance().LoginManager.IsLogining = false;
        loginManager.ShowLoginWindow();
    }
    public void CleanMemory()
    {
        if (isCleanMomerying)
            return ;
        isCleanMomerying = true;
        Resources.UnloadUnusedAssets();
        GC.Collect();
        isCleanMomerying = false;
    }
    public void ChangePlateForm(string msg)
    {
        switch (msg)
        {
            case "pingguoyuan":
                PlateForm = pvz_plantform.PingGuoYuan;
                break;
            case "DANGLE":
                PlateForm = pvz_plantform.DANGLE;
                break;
            case "yidongMM":
                PlateForm = pvz_plantform.yidongMM;
                break;
            case "oppo":
                PlateForm = pvz_plantform.oppo;
                break;
            case "sohu":
                PlateForm = pvz_plantform.sohugame;
                break;
            case "TONGBU":
                PlateForm = pvz_plantform.TONGBU;
                break;
            case "pingan":
                PlateForm = pvz_plantform.pingan;
                break;
            case "360":
                PlateForm = pvz_plantform.s360;
                break;
            case "huawei":
                PlateForm = pvz_plantform.huawei;
                break;
            case "91":
                PlateForm = pvz_plantform.s91;
                break;
            case "UC":
                PlateForm = pvz_plantform.UC;
                break;
            case "IDS":
                PlateForm = pvz_plantform.ids;
                break;
            case "PPS":
                PlateForm = pvz_plantform.pps;
                break;
            case "lorbebex":
                PlateForm = pvz_plantform.lorbebex;
                break;
            case "kaixin":
                PlateForm = pvz_plantform.kaixin;
                break;
            case "PPS_Store":
                PlateForm = pvz_plantform.pps_store;
                break;
            case "xiaomi":
                PlateForm = pvz_plantform.xiaomi;
                break;
            case "jule":
                PlateForm = pvz_plantform.jule;
                break;
            case "gphone":
                   PlateForm = pvz_plantform.gphone;
                break;
            case "ppzs":
                PlateForm = pvz_plantform.ppzs;
                break;
            case "duoku":
                PlateForm = pvz_plantform.duoku;
                break;
            case "91android":
                PlateForm = pvz_plantform.s91Android;
                break;
            case "mumayi":
                PlateForm = pvz_plantform.mumayi;
                break;
            case "appchina":
                PlateForm = pvz_plantform.yingyonghui;
                break;
            case "uuc":
                PlateForm = pvz_plantform.uuc;
                break;
            case "wandoujia":
                PlateForm = pvz_plantform.wandoujia;
                break;
            case "rendarex":
                PlateForm = pvz_plantform.RENDAREX_BAN;
                break;
            case "ykstore":
                PlateForm = pvz_plantform.lorbebex_store;
                break;
            default:
                PlateForm = pvz_plantform.general;
                break;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        this.LoginManager.ChangeGameLogo();
    }	
}
/// <summary>
/// 更新许可验证
/// </summary>
public class UpdateEventParameter 
{
    public Action UpdateEvent;
    public bool IsLive;

    public UpdateEventParameter(Action updateEvent)
    {
        this.UpdateEvent = updateEvent;
    }
}
public class json_SDKMessage{
    public string head;
    public string body;
};
//商品列表数据
public class json_GoodsList : List<json_GoodsList>
{
    public string amount;
    public string id;
    public string rate;
    public string desc1;
    public string desc2;
    public string name;
}
//服务器列表数据
public class json_ServerList : List<json_ServerList>
{
    public string is_hot;
    public string is_new;
    public string sid;
    public string centerurl;
    public string name;
    public string ext;
}
#if false // appInfo在Android_SDK_Manager.cs中定义(SDK返回的应用信息),此处重复定义不参与编译
public class appInfo{
	public string appId;
	public string appName;
	public string appVersion;
	public string qudao;
	public string deviceId;
}
#endif
public class ExistPlayerData:NetExcepitonData
{
    public int is_exist;
}
public class AuthSucessData
{
    public string game_tongji_id;
    public string loginurl;
    public string game_base_url;
}
//创建角色时填写的角色信息
 public class samplePlayerInfo
{
    public string nickname;
    public string grade;
    public string rank;        
    public string vip_grade;
    public string face;
}

public class GameSettingManager : IDisposable, ManagerInterface
{
    GameSettingData gameSettingData;
    string gameSetting="PVZGameSetting";
    
   public void Initialize()
   {
       LoadGameSetting();
   }
   public void Dispose()
   {
       SaveGameSetting();
   }
   public void RemoveGameSetting()
   {
       if(PlayerPrefs.HasKey(gameSetting))
            PlayerPrefs.DeleteKey(gameSetting);
   }
   void LoadGameSetting()
   {
       if (PlayerPrefs.HasKey(gameSetting))
       {
           string json = PlayerPrefs.GetString(gameSetting);
           if (!string.IsNullOrEmpty(json))
           {
               try
               {
                   gameSettingData = LitJson.JsonMapper.ToObject<GameSettingData>(json);
               }
               catch (Exception ex)
               {
                   Debug.LogError(ex.Message + "the saved setting is not format gamesettingdata..............");
                   PlayerPrefs.DeleteKey(gameSetting);
               }
           }
           else
           {
               Debug.LogError("setting is null..");
           }
       }

       else
       {
           Debug.LogError("no " + gameSetting);
       }
   }
   public void SaveGameSetting()
   {
       if (gameSettingData != null)
       {
           try
           {
               string settingData = LitJson.JsonMapper.ToJson(gameSettingData);
               PlayerPrefs.SetString(gameSetting, settingData);
           }
           catch (Exception ex)
           {
               Debug.LogError("Save Game Setting exception:" + ex.Message);
           }
       }
   }
   public void SavePlantTeamID(string GroupIDStr)
   {
       SetPlantTeamIdInCave(GroupIDStr);
       SaveGameSetting();
   }

    /// <summary>
    /// 获取游戏里最后登陆的玩家名称
    /// </summary>
    /// <returns></returns>
   public string GetGameLastPlayerName()
   {
       if (gameSettingData != null)
           return gameSettingData.LastPlayerName;
       return null;
   }

   public void SetGameLastPlayerName(string lastPlayerName)
   {
       string temPassWord=null;
       string temLoginId = null;
       if (gameSettingData != null)
       {
           temPassWord = gameSettingData.LastPassWord;
           temLoginId = gameSettingData.LastLoginServerId;
           if (gameSettingData.LastPlayerName != lastPlayerName)
           {
               gameSettingData = null;
           }
       }
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       gameSettingData.LastPassWord = temPassWord;
       gameSettingData.LastPlayerName = lastPlayerName;
       gameSettingData.LastLoginServerId = temLoginId;
       SaveGameSetting();
   }

   public void SetGameSettingDefaultValue()
   {
       //设置背景音效音乐的默认值
       gameSettingData.SoundVolume=1;
       //默认为开启
       gameSettingData.SoundMute=0;
       gameSettingData.CanRecommendFriend = true;
       gameSettingData.CanPushNotifiy = 1;
   }
   //设置活动页面是否打开
   public void SetGameOpenPageActivityTodayState(bool isOpenWebPage)
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }

       gameSettingData.TodayOpenWebPage = isOpenWebPage;
   }
   /// <summary>
   /// 获取游戏的最后登陆密码名称
   /// </summary>
   /// <returns></returns>
   public string GetGameLastPassWord()
   {
       if (gameSettingData != null)
           return gameSettingData.LastPassWord;
       return null;
   }

   private bool IsSameDay()
   {
       if (GetGameLastLoginTime() != DateTime.Now.ToLongDateString())
           return false;
       return true;
   }
   public bool GetGameOpenPageActivityTodayState()
   {
       if (gameSettingData != null)
       {
           if (IsSameDay())
               return gameSettingData.TodayOpenWebPage;
           else
           {
               SetGameOpenPageActivityTodayState(false);
               SetGameLastLoginTime();
               return false;
           }
       }
       return false;
   }

   public string GetGameLastLoginTime()
   {
       if (gameSettingData != null)
       {
           if (string.IsNullOrEmpty(gameSettingData.LastLoginTime))
           {
               gameSettingData.LastLoginTime = DateTime.Now.ToLongDateString();
           }
           return gameSettingData.LastLoginTime;
       }
       return DateTime.Now.ToLongDateString();
   }
   public void SetGameLastLoginTime()
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       gameSettingData.LastLoginTime = (DateTime.Now.ToLongDateString());
   }
   public string GetGameLastLoginServerId()
   {
       if (gameSettingData != null)
           return gameSettingData.LastLoginServerId;
       return null;
   }

   public void SetGameLastLoginServerId(string lastLoginServerId)
   {
       if (gameSettingData == null)
           gameSettingData = new GameSettingData();
       gameSettingData.LastLoginServerId = lastLoginServerId;
   }

   /// <summary>
   /// 设置游戏的最后登陆密码名称
   /// </summary>
   /// <param name="lastPassWord"></param>
   public void SetGameLastPassWord(string lastPassWord)
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       gameSettingData.LastPassWord = lastPassWord;
   }

   /// <summary>
   /// 设置游戏的音效静音状态
   /// </summary>
   /// <param name="isMute"></param>
   public void SetGameAudioMute(bool isMute)
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       if (isMute)
           gameSettingData.SoundMute = 1;
       else
           gameSettingData.SoundMute = 0;
   }
   /// <summary>
   /// 获取游戏静音状态
   /// </summary>
   /// <returns></returns>
   public bool GetGameAudioMute()
   {
       if (gameSettingData != null)
       {
           if (gameSettingData.SoundMute == 1)
               return true;
           return false;
       }
       return false;
   }

   /// <summary>
   /// 设置是否可以被推荐
   /// </summary>
   /// <param name="canRecommendFriend"></param>
   public void SetCanRecommendFriend(bool canRecommendFriend)
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       gameSettingData.CanRecommendFriend = canRecommendFriend;
   }
   /// <summary>
   /// 是否可以被推荐
   /// </summary>
   /// <returns></returns>
   public bool GetCanRecommendFriend()
   {
       if (gameSettingData != null)
           return gameSettingData.CanRecommendFriend;
       return true;
   }


   /// <summary>
   /// 设置游戏音效音量
   /// </summary>
   /// <param name="soundVolume"></param>
   public void SetGameSoundVolume(float soundVolume)
   {
       if (gameSettingData == null)
       {
           gameSettingData = new GameSettingData();
           SetGameSettingDefaultValue();
       }
       gameSettingData.SoundVolume = soundVolume;
   }
   /// <summary>
   /// 获取游戏音效音量
   /// </summary>
   /// <returns></returns>
   public float GetGameSoundVolume()
   {
       if (gameSettingData != null)
           return (float)gameSettingData.SoundVolume;
       return 1;
   }

   /// <summary>
   /// 获取花园队伍
   /// </summary>
   /// <returns></returns>
   public List<int> GetPlantTeamId()
   {
       if(gameSettingData!=null)
         return gameSettingData.PlantTeamIds;
       return null;
   }

   public List<int> loadTeamID()
   {
       List<int> tempIDList = new List<int>(10);
       tempIDList = GetPlantTeamId();
       return tempIDList;
   }

   public void RemoveTeamID(int id)
   {
       List<int> tempIDList = GetPlantTeamId();
       if (tempIDList != null)
       {
           if (tempIDList.Contains(id))
           {
               Debug.LogError("remove team id:::0000000000000000000000::::::" + id);
               tempIDList.Remove(id);
           }
       }
       SetPlantTeamIdInCave(tempIDList);
       SaveGameSetting();
   }


  void SetPlantTeamIdInCave(string teamIds)
   {
       gameSettingData.PlantTeamIds = new List<int>();
       string[] ids=teamIds.Split(',');
       for (int i = 0; i < ids.Length; i++)
       {
           gameSettingData.PlantTeamIds.Add(UnityUtilty.ConvertData<int>(ids[i]));
       }
       Debug.LogError("gameSettingData.PlantTeamIds::::" + gameSettingData.PlantTeamIds.Count);
   }
   /// <summary>
   /// 设置花园队伍
   /// </summary>
   /// <param name="teamIds"></param>
   public void SetPlantTeamIdInCave(List<int> teamIds)
   {
       if (teamIds == null)
       {
           Debug.LogError(GameManager.GetInstance().LanguageManager.GetLanguageByName("@hunting023"));
           return;
       }
       if (gameSettingData != null)
       {
           gameSettingData.PlantTeamIds = new List<int>();
           for (int i = 0; i < teamIds.Count; i++)
           {
               gameSettingData.PlantTeamIds.Add(teamIds[i]);
           }
       }
   }

   /// <summary>
   /// 设置游戏推送通知
   /// </summary>
   /// <param name="isCanNotify"></param>
   public void SetGameNotification(bool isCanNotify)
   {
       if(gameSettingData==null)
       {
           gameSettingData=new GameSettingData();
           SetGameSettingDefaultValue();
       }
       if (isCanNotify)
       {
           gameSettingData.CanPushNotifiy = 1;
       }
       else
       {
           gameSettingData.CanPushNotifiy = 0;
       }
   }
   public bool GetGameNotification()
   {
       if (gameSettingData != null)
       {
           if (gameSettingData.CanPushNotifiy == 1)
               return true;
           return false;
       }
       return false;
   }
}
//暂时为了防止报错而建立的类 没实际用处
public class GroupBuyData:MonoBehaviour
{
    
};
 /// <summary>
    /// 限时抢购信息数据
    /// </summary>
    public class GroupBuyInfoData {
	    public int status;     	//	状态:0:未开启 1:已开启
		public int end;      	//当前抢购活动是否结束，1为已结束，0为没有结束
		public List<GroupBuySellData> sell_info;     	//	出售商品信息
		public GroupBuyAwardData award_info;     	//	奖品信息
	};
	/// <summary>
	    /// 限时抢购内容数据
	    /// </summary>
	    public class GroupBuySellData {
		    public int merchandise_id;        	  //	商品ID
		    public int max_buy_cnt;        	  //	商品限购数
		    public int original_price;        	  //	商品原价
		    public int present_price;        	  //	商品现价
		    public int can;        	  //	是否可购买  0可购买  1已买完
	    };
         //奖励数据
	    public class GroupBuyAwardData {
		    public List<GroupBuyAwardToolsData> tools;        	  //	道具奖励
		    public int integral;        	  //	积分奖励
	    };
         //道具数据
	    public class GroupBuyAwardToolsData {
		    public int id;     	  //	道具ID
		    public int score;     	  //	需要的积分数
	    };
         //购买数据
	    public class GroupBuyInfoBuyData {
		    public int status;  //是否可以购买
		    public int integral;//当前用户积分
	    };
         //兑换数据
	    public class GroupBuyExchangeData {
		    public int status;  //兑换状态0为可以兑换，1为已经领完，2为没到购买日期
		    public int integral;//当前用户积分
	    };
		    /// <summary>
		    /// 广告端口信息管理类
		    /// </summary>
		    public class AdviseOfflinePort :TransmitHandler{
			    public void transmit(Connect connect, ByteBuffer data) {
			    }
		    };
