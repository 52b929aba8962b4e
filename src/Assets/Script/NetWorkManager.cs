/*
 * Batches HTTP requests into one shared group, sends them one after another through Unity WWW
 * coroutines, turns failures into localized error dialogs, and passes finished results to
 * subscribed windows and handlers. Callers fill the group with CreateNetNode or AddNetNodeToList,
 * then call BeginNetNodeList. BeginNetNodeList answers at once any node whose ID has a canned
 * result in netResultEvent, and hands the rest to DoWWW. DoWWW shows a loading indicator, waits on
 * each request, marks failed nodes and calls FinishNetGroup, which sets the group state. Only a
 * group that reaches AllOver is broadcast through NetBroadcastMessage, after which the loading
 * window closes once ResourceReady is true. NetRequestInBackGround sends a single form outside the
 * group, with plain callbacks.
 */
#region UsingDirectives
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text.RegularExpressions;
#endregion

#region NetWorkRequest Define
/// <summary>
/// Holds one batch of requests sent together, with the batch's overall state and the error level
/// found among its nodes; NetworkManager keeps a single instance in a static field and reuses it
/// for every batch.
/// </summary>
public class NetRequestNodeGroup
{
    public string listDescription = null;
    public List<NetRequestNode> netNodeList = null;
	/// <summary>
	/// Set by FinishNetGroup: hight on timeout or when any failed node has a high level, otherwise
	/// low if some failed node has a low level.
	/// </summary>
	public netError_level netErrorLevel;
	public NGUI_windowBase fatherWindow=null;

    /// <summary>
    /// The setter is private, so every change goes through SetState, which DoWWW, FinishNetGroup,
    /// checkOverTime, CleanNetNodeList and RetryNetNodeList call.
    /// </summary>
    public net_state GroupState { get; private set; }
    public void SetState(net_state state) { GroupState = state; }

    public string getlistDescription() { return listDescription; }
    public void SetlistDescription(string desc) { listDescription = desc; }

    /// <summary>
    /// Returns the mean WWW progress over all slots of the list, taken under a lock on the list.
    /// Example: three nodes at 1.0, 0.5 and not yet sent give (1.0 + 0.5 + 0) / 3 = 0.5.
    /// </summary>
    public float GetLoadingGroupProgress()
    {
        lock (netNodeList) { 

            float progress = 0;
			for (int i = 0; i < netNodeList.Count; i++)
			{
				// A node not yet sent has no WWW and adds nothing, but it still counts in the
				// divisor below.
				if(netNodeList[i] != null && netNodeList[i].netNode!=null)
					progress += netNodeList[i].netNode.progress;
			}

            // With an empty list this is 0/0 in float, which yields NaN rather than an exception.
            progress /= netNodeList.Count;

            return progress;
        }            
    }
}
#endregion
/// <summary>
/// Net work manager 网络请求管理
/// </summary>
public class NetworkManager 
    : pvz_monobase
    , IDisposable
    , ManagerInterface
{
    #region Private Fileds
    /// <summary>
    /// Default used until SetNetWorkManagerPathAndPlateInfo replaces it; read back through
    /// ServerPath.
    /// </summary>
    private string serverPath = "http://server.test.example";
    private string hostCode   = "client.phone.test.example";
    /// <summary>
    /// Seconds left before checkOverTime fails the group. Update lowers it by Time.deltaTime while
    /// _checkOverTime is true; nothing in this class raises it again.
    /// </summary>
    private float overTime = 30.0f;
    /// <summary>
    /// Chooses between the full-screen and the rotating loading indicator when DoWWW starts.
    /// </summary>
    private bool fullScreenLoading = false;

    /// <summary>
    /// Maps a request ID to a canned response string; BeginNetNodeList answers matching nodes from
    /// here instead of sending them. Stays null until the first AddNetMessageStopEvent.
    /// </summary>
    private Dictionary<int,string> netResultEvent = null;
    #endregion
    [HideInInspector]
    public string PVZ_Cookie = null;

    #region  Public Properties
    /// <summary>
    /// 测试和Release的服务器地址不同,修改这个地址传到后台拼接网址
    /// </summary>
    public string ServerPath
    {
        get { return serverPath; }
    }
    /// <summary>
    /// u3d会自动判断ios设备而读取不同的ios下的json文件,但是后台需要判断是那个游戏.
    /// hostCode表示平台或者游戏名称
    /// </summary>
    public string HostCode
    {
        get { return hostCode; }
    }
    #endregion

    #region ManagerInterface Members

    //网络请求中发出的广播
    private event netMessageHandle netManager_message = null;
    /// <summary>
    /// 网络请求group具体情况
    /// </summary>
    private static NetRequestNodeGroup netRequestGroup = null;


    /// <summary>
    /// Switches on the countdown in checkOverTime; FinishNetGroup switches it off.
    /// </summary>
    private static bool _checkOverTime = false;

    /// <summary>
    /// The node DoWWW is waiting on. CleanNetNodeList sets it to null, so DoWWW skips the error
    /// check for a request whose list was cleared during the wait.
    /// </summary>
    private NetRequestNode activeNetNode = null;

    /// <summary>
    /// Backed by the static netRequestGroup, so every NetworkManager instance reads and replaces
    /// the same group; Start assigns a fresh one.
    /// </summary>
    public NetRequestNodeGroup netGroup
    {
        set { netRequestGroup = value; }
        get { return netRequestGroup; }
    }
    public void Initialize() { }
    /// <summary>
    /// Stops only coroutines started on this component, such as NetBroadcastMessage. DoWWW and the
    /// loading-wait coroutine run on GameManager and keep going. The group object stays in place,
    /// only emptied.
    /// </summary>
    public void Dispose() 
	{
		base.StopAllCoroutines ();
		if(netGroup!=null && netGroup.netNodeList!=null)
		{
			netGroup.netNodeList.Clear();
		}
	}
    #endregion


    
    #region NetWork合并下载的功能
    /// <summary>
    /// 设置网络服务器的路径
    /// </summary>
    /// <param name="serverPath">请求服务器地址</param>
    /// <param name="hostCode">平台名称或者游戏名称</param>
    public void SetNetWorkManagerPathAndPlateInfo(string serverPath, string hostCode)
    {
        if (!serverPath.StartsWith("http") && !serverPath.StartsWith("https"))
        {
            serverPath = "http://" + serverPath;  
        }

        this.serverPath = serverPath;
        this.hostCode = hostCode;
    }



    //如果超时,这进Loading结束.


    /// <summary>
    /// 这里是本类中监控网络超时和更新渲染的方法
    /// </summary>
    void Update()
    {          
        // Runs every frame, so the timeout is counted in frame time.
        checkOverTime();      
    }
    /// <summary>
    /// 检测该网址是否有效
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static bool IsValidURL(object url)
    {
        if (url == null)
        {
            return false;
        }

        string pattern = @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
        Regex reg = new Regex(pattern); // 实例化正则

        // Any object is accepted; only its ToString text is tested.
        string str = url.ToString();
        return reg.IsMatch(str);
    }
    /// <summary>
    /// 需要进行测试,是全屏还是具体页面的loading
    /// </summary>
    /// <param name="onoff"></param>
	public void SetFullScreentLoading(bool  onoff)
    {
        fullScreenLoading = onoff;
    }

    /// <summary>
    /// 检测网络超时
    /// </summary>
    private void checkOverTime()
    {
        if (_checkOverTime)
        {
            overTime -= Time.deltaTime;
            if (overTime <= 0)
            {
                // When the countdown reaches zero, the group is marked hasError and finished at
                // once. Only a high error level is recorded: no dialog is shown and nothing is
                // broadcast.
                netGroup.SetState(net_state.hasError);
                FinishNetGroup(true);
            }
        }
    }

    /// <summary>
    /// 释放网络节点列表
    /// </summary>
    public void CleanNetNodeList()
    { 
        //销毁之前的网络组.
        activeNetNode = null;
        // Empties the shared group and returns it to free so a new batch can be built. The list
        // object is kept, not replaced.
        if(netGroup != null)
		{
			netGroup.SetlistDescription(string.Empty);
			netGroup.netNodeList.Clear ();
			netGroup.SetState(net_state.free);		
		}	
	}

    /// <summary>
    /// Decides the outcome after all requests ran. If immediately is true, it only records a high
    /// level. Otherwise it scans the nodes: any failed node makes the group hasError; level non
    /// changes nothing more; low records low; hight records hight and stops the scan, so hight wins
    /// over any earlier low. An error group shows a message and closes the loading indicator, while
    /// a clean group becomes AllOver.
    /// </summary>
    private void FinishNetGroup(bool immediately)
    {
        // The countdown stops first, so Update cannot finish the same group a second time.
        _checkOverTime = false;
        if (immediately)
        {
            netGroup.netErrorLevel = netError_level.hight;
            return;
        }

        foreach (NetRequestNode node in netGroup.netNodeList)
        {
            if (node == null)
                continue;

            if (node.netState == net_state.hasError)
            {
                netGroup.SetState(net_state.hasError);

                if (node.netErrorLevel == netError_level.non)
                    continue;

                if (node.netErrorLevel == netError_level.low)
                    netGroup.netErrorLevel = netError_level.low;
                if (node.netErrorLevel == netError_level.hight)
                {
                    netGroup.netErrorLevel = netError_level.hight;
                    break;
                }
            }
        }

        if (netGroup.GroupState == net_state.hasError)
        {
            //处理网络错误,对于低级错误,返回合并下载前的状态或重试.
            if (netGroup.netErrorLevel == netError_level.low)
            {

                // During login a low error is a modal box whose OK returns to the login scene;
                // otherwise it is a non-blocking banner.
                if (GameManager.GetInstance().LoginManager.IsLogining)
                {
                    GameObject alert = GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(
                        GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_001"),
                        null, error_state.returnOnly);

                    MessageBoxWindow messageBox = alert.GetComponent<MessageBoxWindow>();
                    messageBox.OnClickButtonOk = () =>
                    {
                        //释放,并返回到登录界面
                        GameManager.GetInstance().BackToLoginScene();
                    };
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(
                        GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_001"));
                }
            }
            //对于高级错误,返回合并下载前的状态或重试.
            if (netGroup.netErrorLevel == netError_level.hight)
            {
               

                // A high error always gets a modal box; only during login does OK also return to
                // the login scene.
                if (GameManager.GetInstance().LoginManager.IsLogining)
                {
                    GameObject alert = GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(
                         GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_003"),
                         null, error_state.returnOnly);

                    MessageBoxWindow messageBox = alert.GetComponent<MessageBoxWindow>();
                    messageBox.OnClickButtonOk = () =>
                    {
						//释放,并返回到登录界面
                        GameManager.GetInstance().BackToLoginScene();
                    };
                }
                else
                {
                    GameManager.GetInstance().NGUIManager.Create_NGUI_MessageBoxError(
                        GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_003"),
                        null, error_state.returnOnly);
                }
            }
            // An error group never reaches NetBroadcastMessage, which is the other place the
            // loading indicator is closed, so it is closed here.
            if (GameManager.GetInstance().LoadingManager.IsLoading)
            {
                GameManager.GetInstance().LoadingManager.DestoryLoading();
            }
        }
        else
        {
            // Only this state lets DoWWW queue and broadcast the results.
            netGroup.SetState(net_state.AllOver);
        }
    }

    
  
  #endregion

	#region NetRequestMessage

    public void AddNetMessageReceiveEvent(netMessageHandle netMessageRecieveHandle)
    {
        // Delegates combine, so adding the same handler twice makes it run twice per node;
        // removing it drops one occurrence.
        netManager_message += netMessageRecieveHandle;
    }

    public void RemoveNetMessageReceiveEvent(netMessageHandle netMessageRecieveHandle)
    {
        netManager_message -= netMessageRecieveHandle;
    }

	
	public void AddNetBroadcastTarget(NGUI_windowBase window)
    {
        // Subscribes the window's _NetMessage, so the window receives every finished node of every
        // later batch until RemoveNetBroadcastTarget.
        netManager_message += window._NetMessage;
    }
 
	
	public void RemoveNetBroadcastTarget(NGUI_windowBase fatherwindow)
    {
        netManager_message -= fatherwindow._NetMessage;
    }


    /// <summary>
    /// 检查返回的JSON数据是否出现异常
    /// </summary>
    /// <param name="netRequesetStr"></param>
    /// <returns>true:代表JSON数据正常,返回 . False:代表JSON数据异常.</returns>
    public bool CheckNetDataException(string netRequesetStr)
    {
        try
        {
            // The raw text passes through UnityUtilty.JsonCharFilter before parsing. Status 1
            // returns true. Any other status returns false: -1 shows the result text as a banner,
            // 0 shows the exception text looked up by the numeric result, and other values show
            // nothing. Text without a status key, or text that cannot be parsed, also ends in
            // false.
            string jsonReq = UnityUtilty.JsonCharFilter(netRequesetStr);
            JSONObject jsonData = JSONObject.Parse(jsonReq);
            //检查状态是否_异常
            if (jsonData.ContainsKey("status"))//如果包含了status表明这是服务器返回的JSon数据
            {
                int status = Convert.ToInt32(jsonData["status"].ToString());
                if (status == 1)
                {
                    //服务器返回的不是异常
                    return true;
                }
                else
                {
                    // Read before the status is examined, so a failed response without a result
                    // key throws, is logged below, and returns false.
                    string showStrCode = jsonData["result"].ToString();
                    if (status == -1)//表示需要显示的只是错误信息字符串
                    {
                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(showStrCode);
                    }
                    else if(status==0)
                    {
                        //跟进提示及自动处理
                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(
                            GameManager.GetInstance().ExcepitonManager.GetExcepitonInfoById(Convert.ToInt32(showStrCode)));
                    }
                    return false;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("  Exception:" + e.Message);
        }

        return false;
    }
    /// <summary>
    ///检查返回的JSON数据是否出现异常
    /// </summary>
    /// <param name="netRequeset"></param>
    /// <returns>true:代表JSON数据正常,返回 . False:代表JSON数据异常.</returns>
    public bool CheckNetDataException(NetRequestNode netRequeset)
    {
        try
        {
            // Prefers FormatResultText, which BeginNetNodeList fills with a canned result, and
            // falls back to the downloaded body. The parsed object is kept on the node for later
            // readers.
            if (string.IsNullOrEmpty(netRequeset.FormatResultText))
                netRequeset.FormatResultText = netRequeset.netNode.text;
            netRequeset.JsonData = JSONObject.Parse(netRequeset.FormatResultText);
     
            //检查状态是否_异常
            if (netRequeset.JsonData.ContainsKey("status"))//如果包含了status表明这是服务器返回的JSon数据
            {   
                // A fresh NetException is attached only when status exists; a response without
                // status returns false and leaves the node's previous NetException in place.
                netRequeset.NetException = new NetExcepitonData();
                int status = 0;
                // status may arrive as a quoted string or a number; quotes are stripped, so "1"
                // becomes 1. Any other JSON type leaves it at 0, which counts as a failure.
                if (netRequeset.JsonData["status"].Type == JSONValueType.String)
                {
                    status = Convert.ToInt32(netRequeset.JsonData["status"].Str.Replace("\"", string.Empty));
                }
                else if (netRequeset.JsonData["status"].Type == JSONValueType.Number)
                {
                    status = (int)netRequeset.JsonData["status"].Number;
                }

                netRequeset.NetException.status = status;

                if (status == 1)
                {
                    //服务器返回的不是异常
                    return true;
                }
                else
                {
                    // When result is present the error text comes from it; when it is absent, a
                    // msg field is shown instead, and only if NeedShowError is set.
                    if (netRequeset.JsonData.ContainsKey("result"))
                    {
                        netRequeset.NetException.result = netRequeset.JsonData["result"].Str;
                       
                        // With NeedShowError off, the failure is silent and the caller reads
                        // NetException itself.
                        if (netRequeset.NeedShowError)
                        {

                            if (status == -1)//表示需要显示的只是错误信息字符串
                            {
  
                                GameManager.GetInstance().NGUIManager.CreateErrorBanner(netRequeset.NetException.result);
                            }
                            else if (status == 0)
                            {
                                //跟进提示及自动处理
                                GameManager.GetInstance().NGUIManager.CreateErrorBanner(
                                    GameManager.GetInstance().ExcepitonManager.GetExcepitonInfoById(Convert.ToInt32(netRequeset.NetException.result)));
                            }
                        }


                      
                    }
                    else if (netRequeset.NeedShowError)
                    {
                        
                        if (netRequeset.JsonData.ContainsKey("msg"))
                        {
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(
                               netRequeset.JsonData["msg"].Str);
                        }
                    }

               
                    return false;
                }
            }
        }
        catch (Exception e)
        {
            // Parse failures and non-numeric status strings land here; the log includes the
            // request url and body, and the method returns false.
            Debug.LogError("url:" + netRequeset.netNode.url + "  Exception:" + e.Message+"  text:"+netRequeset.netNode.text);
        }
        return false;
    } 
   #endregion
    #region LowNetWorkRequest
    //	
    void Start()
    {
		// Sets up the group and list that the Create, Add and Begin methods write into without
		// null checks.
		netGroup = new NetRequestNodeGroup();
		netGroup.netNodeList = new List<NetRequestNode>();
    }  

    /// <summary>
    /// Nodes waiting to be reported. DoWWW, NetBroadcastMessage and BeginNetNodeList all use this
    /// list, and each clears it after use.
    /// </summary>
    private List<NetRequestNode> broadCastNodes = null;

      
    private IEnumerator NetBroadcastMessage(net_state state)
    {

        // Nothing is reported unless the group finished clean.
        if (netGroup.GroupState != net_state.AllOver)
            yield break;

        if
        (netManager_message != null)
        {
            if (broadCastNodes != null && broadCastNodes.Count > 0)
            {

                int count = 0;
                lock (broadCastNodes)
                {
                    count = broadCastNodes.Count;
                    for (int i = 0; i < count; i++)
                    {
                        NetRequestNode netNode = broadCastNodes[i];
                        // Each node is reported at most once: it must be done and not yet flagged,
                        // and the flag is set before the handler runs. The list is then cleared,
                        // including nodes that were skipped.
                        if (netNode != null && netNode.netNode != null && netNode.netNode.isDone && !netNode.IsBroadCast)
                        {
                            netNode.IsBroadCast = true;
                            netManager_message(netNode, state);
                        }

                    }

                    broadCastNodes.Clear();
                }
            }

        }

        // The loading window is closed through the ResourceReady wait, whether or not any listener
        // was subscribed.
        if (netGroup.GroupState == net_state.AllOver && GameManager.GetInstance().LoadingManager.IsLoading)
        {
            CheckReadyHideLoadingWindow();
        }
        yield break;
    }

    /// <summary>
    /// Polled each frame by CheckFinishNetWorkAndResourceLoadComplete; the loading window stays up
    /// while this is false.
    /// </summary>
    [HideInInspector]
    public bool ResourceReady = true;

    private IEnumerator CheckFinishNetWorkAndResourceLoadComplete()
    {
        // Checks once per frame until ResourceReady is true, then destroys the loading window and
        // ends.
        while (true)
        {
            if (ResourceReady)
            {
                GameManager.GetInstance().LoadingManager.DestoryLoading();
                GameManager.GetInstance().StopCoroutine("CheckFinishNetWorkAndResourceLoadComplete");
                yield break;
            }

            yield return null;
        }

       
    }

    private void CheckReadyHideLoadingWindow()  {



        // Started on GameManager rather than on this component, so Dispose does not stop it.
        GameManager.GetInstance().StartCoroutine(CheckFinishNetWorkAndResourceLoadComplete());


    }
    /// <summary>
    /// 创建网络节点列表.
    /// </summary>
    public void CreateNetNodeList()
    {
        // An existing list object is kept and emptied, so references already held to
        // netGroup.netNodeList stay valid.
        if (netGroup.netNodeList == null)
		{
			netGroup.netNodeList = new List<NetRequestNode>();
		}
		else
		{
			netGroup.netNodeList.Clear();
		}
	}
    /// <summary>
    /// 重试当前的所有未下载成功的请求列表
    /// </summary>
    public void RetryNetNodeList()
    {
        // Resets the state and sends the batch again. Every node still in the list is requested
        // anew, not only those that failed.
        netGroup.SetState(net_state.free);
        BeginNetNodeList();
    }
    //
    /// <summary>
    /// 网络请求的线程执行方法
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoWWW()
    {

        if (fullScreenLoading)
        {
            GameManager.GetInstance().LoadingManager.StartFullSceenLoading();
        }
        else
        {
            GameManager.GetInstance().LoadingManager.StartRotateLoading();
        }

        // DoWWW marks the group loading before any request, so an error from a previous batch does
        // not carry into FinishNetGroup.
        netGroup.SetState(net_state.loading);
        
        // Requests run one after another: each WWW is awaited before the next is created. Count is
        // read on every pass, so nodes added or removed during a wait change how far the loop
        // goes.
        for (int i = 0; i < netGroup.netNodeList.Count; i++)
		{
			try
			{
				// A node without a form is sent as GET; a form set by a CreateNetNode overload
				// makes it a POST.
				if (netGroup.netNodeList[i].postForm == null)
				{
					netGroup.netNodeList[i].netNode = new WWW(netGroup.netNodeList[i].URL); // new form object
				}
				else
				{
					netGroup.netNodeList[i].netNode = new WWW(netGroup.netNodeList[i].URL, netGroup.netNodeList[i].postForm); // new form object - set by caller
				}
			}
			catch (Exception e)
			{
                Debug.LogError(e.Message + "   www request:" + netGroup.netNodeList[i].URL);
                // A request that cannot be built stops the loop, and later nodes are not sent. The
                // group still goes through FinishNetGroup.
                break;
			}
			
			activeNetNode = netGroup.netNodeList[i];
		

            yield return activeNetNode.netNode;

			// This is null if CleanNetNodeList ran during the wait.
			if(activeNetNode != null)
			{
				// Either a game-level PVZ_error or a transport error marks the node, and
				// FinishNetGroup turns any marked node into a group error.
				if(activeNetNode.PVZ_error != null && activeNetNode.PVZ_error != string.Empty
				   || activeNetNode.netNode.error != null && activeNetNode.netNode.error != string.Empty)
				{
                    UnityEngine.Debug.LogError("Error:" + activeNetNode.netNode.error + " url::" + activeNetNode.netNode.url);
					activeNetNode.SetState (net_state.hasError);
				}
			}
        }

        // loadingOver lasts only until FinishNetGroup sets the state to hasError or AllOver.
        netGroup.SetState(net_state.loadingOver);
     
        FinishNetGroup(false);

        if (netGroup.GroupState == net_state.AllOver)
        {
            // Only a clean group gets here. Nodes already reported through IsBroadCast, or already
            // queued, are not added again.
            if (broadCastNodes == null)
            {
                broadCastNodes = new List<NetRequestNode>();
            }
            if (netGroup.netNodeList != null)
            {
                foreach (NetRequestNode node in netGroup.netNodeList)
                {
                    if (!node.IsBroadCast && !broadCastNodes.Contains(node))
                    {
                        broadCastNodes.Add(node);
                    }
                }
            }

            // Runs on this component, unlike DoWWW, so Dispose can stop it.
            StartCoroutine(NetBroadcastMessage(netGroup.GroupState));
        }
    }

    /// <summary>
    /// 添加 网络请求的消息出发事件
    /// int是激发的NetID,string是返回的字符串
    /// </summary>
    /// <param name="id"></param>
    /// <param name="netResult"></param>
    public void AddNetMessageStopEvent(int id,string netResult)
    {
        // The dictionary is created on first use. An existing entry for the same id is replaced,
        // so the last call wins.
        if(netResultEvent == null)
        {
            netResultEvent = new Dictionary<int, string>();
        }

        if(netResultEvent.ContainsKey(id))
        {
            netResultEvent.Remove(id);
        }

        netResultEvent.Add(id,netResult);
    }
    /// <summary>
    /// 移除NetMessageStop事件
    /// </summary>
    /// <param name="id"></param>
    public void RemoveMessageStopEvent(int id)
    {
        if (netResultEvent == null)
        {
            return;
        }

        netResultEvent.Remove(id);
    }
    /// <summary>
    /// 设置请求网络之前,需要先清空netResultEvent Dictionary
    /// </summary>
    public void RemoveAllMessStopEvent()
    {
        if (netResultEvent != null)
            netResultEvent.Clear();

        // Dropping the dictionary turns off all canned results until AddNetMessageStopEvent is
        // called again.
        netResultEvent = null;
    }

    /// <summary>
    /// 开始网络请求
    /// </summary>
    public void BeginNetNodeList()
    {
        // Before anything is sent, each node whose ID has a canned result is answered at once. Its
        // FormatResultText is set, listeners receive it with AllOver, and it is taken out of the
        // list. Example: IDs [5, 7] with a canned entry for 5 leave only 7 to request. Entries are
        // not consumed, so they keep answering that ID in later batches.
        for (int i = 0; i < netGroup.netNodeList.Count; i++)
        {
           
            if (netResultEvent != null && netResultEvent.Count > 0)
            {
                NetRequestNode faked = netResultEvent.ContainsKey(netGroup.netNodeList[i].ID) ? netGroup.netNodeList[i] : null;
                lock (netResultEvent)
                {
                    if (broadCastNodes == null)
                    {
                        broadCastNodes = new List<NetRequestNode>();
                    }
                    // Clears the shared pending list, which also drops nodes DoWWW queued that
                    // NetBroadcastMessage has not yet reported.
                    broadCastNodes.Clear();
                    foreach (var item in netResultEvent)
                    {
                        if (item.Key == netGroup.netNodeList[i].ID)
                        {
                            netGroup.netNodeList[i].FormatResultText = item.Value;
                            if (broadCastNodes == null)
                            {
                                broadCastNodes = new List<NetRequestNode>();
                                
                            }
                            broadCastNodes.Add(netGroup.netNodeList[i]);
                        }
                    }

                    // Canned nodes bypass NetBroadcastMessage, so their IsBroadCast flag stays
                    // unset and the loading window is not touched.
                    if (netManager_message!=null)
                    {
                        for (int j = 0; j < broadCastNodes.Count; j++)
                        {
                            netManager_message(broadCastNodes[j], net_state.AllOver);
                        } 
                    }
                    
                    broadCastNodes.Clear();
                }

                if (faked != null)
                {
                    if (!netGroup.netNodeList.Remove(faked))
                    {
                        // If the removal fails, the method returns and no request is sent for any
                        // node.
                        return;
                    }
                    // Steps back so the node that moved into slot i after the removal is checked
                    // as well.
                    i--;
                }

            }
        }

        // An empty list, including one emptied by canned results, starts no request and no loading
        // indicator.
        if (netGroup.netNodeList.Count > 0)
        {
            GameManager.GetInstance().StartCoroutine(DoWWW());
        }
        
    }
	/// <summary>
	/// 将网络请求节点添加到一个列表中一起请求,对列表中请求都完成后返回信息.
	/// </summary>
	/// <param name="node"></param>
	public void AddNetNodeToList(NetRequestNode node)
	{
		// Appends without checks; the node is sent on the next BeginNetNodeList.
		netGroup.netNodeList.Add (node);
	}
	/// <summary>
	/// 将网络请求节点移除一个列表中
	/// </summary>
	/// <param name="node"></param>
	public void RemoveNetNodeToList(NetRequestNode node)
	{ 
		netGroup.netNodeList.Remove (node);  
	}
	/// <summary>
	/// 创建一个网络请求节点,不立即请求,等待Controller通过其他接口请求
	/// </summary>
	/// <param name="description">请求描述</param>
	/// <param name="url">请求路径</param>
    public NetRequestNode CreateNetNode(NGUI_windowBase father, string description, int id, string url, Hashtable table)
	{
		NetRequestNode node = new NetRequestNode();
		node.SetFather(father);
		node.description = description;
        node.ID = id;
		node.URL = url;
		
		string urlstr = null;

		// table must not be null. Each pair becomes a POST form field, while urlstr is only
		// written to the debug log and never sent.
		int tableCount = table.Count;
		if(tableCount>0)
		    urlstr = "?";

		
		WWWForm form = new WWWForm();
		foreach (DictionaryEntry de in table)
		{
			form.AddField(de.Key.ToString(), de.Value.ToString());

			if(tableCount>0)
			{
				urlstr = urlstr + de.Key.ToString() + "=" + de.Value.ToString()+"&";
			}else
			{
				urlstr = urlstr + de.Key.ToString() + "=" + de.Value.ToString();

			}

            Debug.Log(urlstr);
		}
		
		Debug.Log("url:"+url+urlstr);
		node.postForm = form;
		// Every CreateNetNode overload adds the node to the shared group at once; it is sent on
		// the next BeginNetNodeList.
		netGroup.netNodeList.Add (node);

		return node;
	}

    public NetRequestNode CreateNetNode(NGUI_windowBase father, string description, int id, string url)
    {
        NetRequestNode node = new NetRequestNode();
        node.SetFather(father);
        node.description = description;
        node.ID = id;
        node.URL = url;

        netGroup.netNodeList.Add(node);

        return node;
    }

    /// <summary>
    /// 创建一个网络请求节点,不立即请求,等待Controller通过其他接口请求
    /// </summary>
    /// <param name="description">请求描述</param>
    /// <param name="url">请求路径</param>
    public NetRequestNode CreateNetNode(ControlBase control, string description, int id, string url)
    {
        NetRequestNode node = new NetRequestNode();

        node.Control = control;
        node.description = description;
        node.ID = id;
        node.URL = url;

        netGroup.netNodeList.Add(node);

        return node;
    }

    public NetRequestNode CreateNetNode(ControlBase control, string description, int id, string url, Hashtable hash)
    {
        NetRequestNode node = new NetRequestNode();

        node.Control = control;
        node.description = description;
        node.ID = id;
        node.URL = url;


        // A null hash leaves the node as GET. Otherwise each pair goes into a POST form in
        // Hashtable order, which is not defined. The logged string counts tableCount down, so only
        // the last pair lacks a trailing &, as in ?a=1&b=2.
        if (hash != null)
        {
            WWWForm form = new WWWForm();

            string urlstr = null;

            int tableCount = hash.Count;
            if (tableCount > 0)
                urlstr = "?";

            foreach (DictionaryEntry de in hash)
            {
                tableCount--;
                if (tableCount > 0)
                {
                    urlstr = urlstr + de.Key.ToString() + "=" + de.Value.ToString() + "&";
                }
                else
                {
                    urlstr = urlstr + de.Key.ToString() + "=" + de.Value.ToString();

                }
                Debug.Log(urlstr);

                form.AddField(de.Key.ToString(), de.Value.ToString());
            }

            Debug.Log("url:" + url + urlstr);
            node.postForm = form;
        }

        netGroup.netNodeList.Add(node);

        return node;
    }

    /// <summary>
    /// 创建一个网络请求节点,不立即请求,等待Controller通过其他接口请求
    /// </summary>
    /// <param name="description"></param>
    /// <param name="url"></param>
    public NetRequestNode CreateNetNode(string description, int id, string url, Hashtable hash)
    {
        NetRequestNode node = new NetRequestNode();

        node.description = description;
        node.ID = id;
        node.URL = url;


        // Same form building as the control overload, but the node gets neither a father window
        // nor a control.
        if (hash != null)
        {
            WWWForm form = new WWWForm();

            int i = 0;
            string urlstr = null;

            foreach (DictionaryEntry de in hash)
            {
                if (i == 0)
                    urlstr = "?";
                else
                    urlstr = "&";

                i++;

                urlstr = urlstr + de.Key.ToString() + "=" + de.Value.ToString();
                Debug.Log(urlstr);

                form.AddField(de.Key.ToString(), de.Value.ToString());
            }

            Debug.Log(url + urlstr);
            node.postForm = form;
        }

        netGroup.netNodeList.Add(node);

        return node;
    }

    public NetRequestNode CreateNetNode(string description, int id, string url)
    {
        NetRequestNode node = new NetRequestNode();
        node.description = description;
        node.ID = id;
        node.URL = url;

        netGroup.netNodeList.Add(node);

        return node;
    }

    /// <summary>
    /// 发起后台网络请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="hash"></param>
    /// <param name="scuessHandle"></param>
    /// <param name="errorHandle"></param>
    public void NetRequestInBackGround(string url, Hashtable hash, Action<string> scuessHandle, Action<string> errorHandle)
    {
        // hash must not be null. The form is never null here, so LoadBytes always posts. The
        // request bypasses the group: there is no loading indicator, no status check and no
        // broadcast.
        WWWForm form = new WWWForm();

        foreach (DictionaryEntry de in hash)
        {
            form.AddField(de.Key.ToString(), de.Value.ToString());
        }

       
            
        GameManager.GetInstance().StartCoroutine(LoadBytes(url, form, scuessHandle, errorHandle));
    }
    /// <summary>
    /// 后台请求的网络连接
    /// </summary>
    /// <param name="url"></param>
    /// <param name="form"></param>
    /// <param name="scuessHandle"></param>
    /// <param name="errorHandle"></param>
    /// <returns></returns>
    private  IEnumerator LoadBytes(string url, WWWForm form, Action<string> scuessHandle, Action<string> errorHandle)
    {
        // Calls at most one handler: success with the body when error is empty, otherwise the
        // error handler with the message. A null handler is skipped.
        WWW www = null;

        if (form == null)
        {
            www = new WWW(url);
        }
        else
        {
            www = new WWW(url, form);
        } 
        yield return www;
        // After yielding on a WWW it has finished, so this check passes once the request ends.
        if (www.isDone)
        {

            if (string.IsNullOrEmpty(www.error))
            {
                if (scuessHandle != null)
                {
         
                    scuessHandle(www.text);
                }
            }
            else
            {
                if (errorHandle != null)
                {
                    
                    errorHandle(www.error);
                }

            
            }
        }
    }
    #endregion
   
}
