/*
 * Friends screen with three tabs: friends, incoming requests and recommended players. Each tab is
 * rebuilt by destroying the rows under PlayerButtonRoot and cloning the PlayersButton prefab once
 * for each entry of the matching list in the friend manager's friendData. Clicks arrive in
 * ButtonEventBase by object name. A tab click recolours the tab labels and records the tab in
 * currentTipsType, which later picks the pop-up tip and the list Add All uses. Row actions work on
 * currentClickFriendButton, stored through SetCurrentClickFriendButton. They send a request to the
 * friend manager and, in the success callback, destroy that row, hide the tip and ask the grid to
 * re-lay out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


	public class FriendsWindow : NGUI_windowBase
	{
	    public UIButton AddFriendsButton;
	    public UIButton FriendsListButton;
	    public UIButton FriendsRequestButton;
	    public UIButton AddAllButton;
	    public UIButton Button_Ingore;

	    public UILabel InputName;

	    private string currentClickInputName;

		public GameObject PlayerButtonRoot;
		public GameObject PlayersButton;
	    public GameObject SearchBag;

	    /// <summary>
	    /// Bar hidden on the friend list tab and shown by isApplyListNull and isAddListNull on the
	    /// other two tabs.
	    /// </summary>
	    public GameObject buttom;

		public Transform TipsRoot;
		public GameObject FriendsWindowTips;
		public GameObject FriendRecommendWindowTips;
		public GameObject FriendRequestWindowTips;

	    private FriendDataClass DataFriends;

		public UIPanel PanelRoot;

		/// <summary>
		/// Row the row actions work on. It is never reset here; once its row is destroyed, Unity's
		/// overloaded equality makes the != null checks below fail.
		/// </summary>
		private FriendsButton currentClickFriendButton;

		/// <summary>
		/// Starts at FriendsListTips, the enum's first value, which matches the tab
		/// InitFriendsWindow builds.
		/// </summary>
		private DistinctionTipsType currentTipsType;
		/// <summary>
		/// Tip object currently parented under a row, or null before any tip has been shown.
		/// </summary>
		private GameObject currentTipsGo;
		/// <summary>
		/// Full-screen catcher shown behind a tip; a click on it arrives as BgCollider and hides
		/// the tip.
		/// </summary>
		public NGUI_buttonBase BgCollider;

		public void SetCurrentClickFriendButton(FriendsButton friendsButton)
		{
			currentClickFriendButton = friendsButton;
		}

	    /// <summary>
	    /// Entry point used by FriendsWindowControl after opening; the window starts on the friend
	    /// list tab.
	    /// </summary>
	    public void InitFriendsWindow()
	    {
	        InitFriendsListButton();
	    }
		
	    public void InitFriendsListButton()
		{
			// Object.Destroy only queues the old rows, so for the rest of this frame they sit
			// beside the new ones under PlayerButtonRoot.
			DestroyButton();
			// Sets the panel's x and y to zero and keeps z, so each rebuilt list starts from the
			// same offset.
			PanelRoot.transform.localPosition = new Vector3(0,0,PanelRoot.transform.localPosition.z);
			// Clip region as centre x, centre y, width, height: 412 high and centred 46 lower
			// here, against 330 on the other tabs, where the bottom bar is shown.
			PanelRoot.clipRange = new Vector4(0, -46, 746, 412);

		    for (int i = 0; i < GameManager.GetInstance().Friendmanager.friendData.friends_info.Count; i++)
			{
                GameObject go = NGUITools.AddChild(PlayerButtonRoot, PlayersButton);
                // Each friend row shows its login time before InitFriendsButton; rows are named by
                // index, e.g. PlayersButton0, PlayersButton1.
                go.GetComponent<FriendsButton>().ShowLoginTime(GameManager.GetInstance().Friendmanager.friendData.friends_info[i]);
					
				go.name = "PlayersButton" + i;
				// Gives the row a reference back to this window.
				go.GetComponent<NGUI_buttonBase>().fatherWindow = this;		
				go.GetComponent<FriendsButton>().InitFriendsButton(GameManager.GetInstance().Friendmanager.friendData.friends_info[i]);
			}
			
		    // Grid re-layout is requested only after all rows exist.
		    RefreshButton();
		    buttom.gameObject.SetActive(false);

		}

	    public void InitFriendsApplyButton()
	    {
			
			DestroyButton();
			PanelRoot.transform.localPosition = new Vector3(0,0,PanelRoot.transform.localPosition.z);
			PanelRoot.clipRange = new Vector4(0, 0, 746, 330);

			Debug.LogError(GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Count);
			
			for (int i = 0; i < GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Count; i++)
			{	
                GameObject go = NGUITools.AddChild(PlayerButtonRoot, PlayersButton);
                // Request rows show their apply time instead of a login time, and
                // ShowFriendsRequest switches them to request mode after init.
                go.GetComponent<FriendsButton>().ShowapplyTime(GameManager.GetInstance().Friendmanager.friendData.friends_apply_info[i]);

				
				go.name = "PlayersButton" + i;
				go.GetComponent<NGUI_buttonBase>().fatherWindow = this;

				go.GetComponent<FriendsButton>().InitFriendsButton(GameManager.GetInstance().Friendmanager.friendData.friends_apply_info[i]);
				go.GetComponent<FriendsButton>().ShowFriendsRequest();
			}
			
			RefreshButton();
	        // Shows the bottom bar and picks which of Add All, Ignore and search are visible for
	        // the request list.
	        isApplyListNull();
	    }

	    public void InitFriendsRecomButton()
	    {
			DestroyButton();
			PanelRoot.transform.localPosition = new Vector3(0,0,PanelRoot.transform.localPosition.z);
			PanelRoot.clipRange = new Vector4(0, 0, 746, 330);
			
			
			// Recommended rows get no time display and no request mode, only InitFriendsButton.
			for (int i = 0; i < GameManager.GetInstance().Friendmanager.friendData.friends_add_info.Count; i++)
			{	
                GameObject go = NGUITools.AddChild(PlayerButtonRoot, PlayersButton);
				
				go.name = "PlayersButton" + i;
				go.GetComponent<NGUI_buttonBase>().fatherWindow = this;
				go.GetComponent<FriendsButton>().InitFriendsButton(GameManager.GetInstance().Friendmanager.friendData.friends_add_info[i]);
			}
			
			
			RefreshButton();
	        isAddListNull();

		}
		
		/// <summary>
		/// The friend list tab starts highlighted yellow with its label shifted, matching the list
		/// InitFriendsWindow builds; z is 0 here, while tab clicks use -10.
		/// </summary>
		protected override void Start ()
		{
			base.Start();
			FriendsListButton.GetComponentInChildren<UILabel>().color = Color.yellow;
			FriendsListButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-6,-1,0);
		}
		
		/// <summary>
		/// Dispatches on the clicked object's name; the checks are separate ifs, but the names
		/// differ, so a click runs at most one branch, each starting with the button_normal sound.
		/// </summary>
		public override void ButtonEventBase (GameObject button)
		{
			base.ButtonEventBase(button);

			// Reopens the main window through the controller before hiding this one.
			if(button.name == "CloseButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal");  
				FriendsWindowControl control = (GameManager.GetInstance().UIControlManager.GetControl<FriendsWindowControl>() as FriendsWindowControl);
				control.OpenMainWindow();
                HideWindow(true);
			}

			// Each tab branch sets its own label yellow and the other two white with small
			// offsets, then records the tab so tips and Add All follow it.
			if(button.name == "FriendsListButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				FriendsRequestButton.GetComponentInChildren<UILabel>().color = Color.white;
				FriendsRequestButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-2,-6,-10);

				AddFriendsButton.GetComponentInChildren<UILabel>().color = Color.white;
				AddFriendsButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(0,-6,-10);

				FriendsListButton.GetComponentInChildren<UILabel>().color = Color.yellow;
				FriendsListButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-6,-1,-10);
				
				currentTipsType = DistinctionTipsType.FriendsListTips;
				InitFriendsListButton();
				
				

			}
			if(button.name == "FriendsRequestButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				AddFriendsButton.GetComponentInChildren<UILabel>().color = Color.white;
				AddFriendsButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(0,-6,-10);


				FriendsListButton.GetComponentInChildren<UILabel>().color = Color.white;
				FriendsListButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-6,-6,-10);
				
				FriendsRequestButton.GetComponentInChildren<UILabel>().color = Color.yellow;
				FriendsRequestButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-2,-2,-10);
				


				currentTipsType = DistinctionTipsType.FriendsApplyListTips;
				
				
				// Only the request tab asks the server for a fresh list; rows are built when the
				// callback runs, so until then the previous tab's rows stay on screen.
				GameManager.GetInstance().Friendmanager.SendfriendsList(delegate(object obj)
				                                                        {
					FriendApplyInfo info = obj as FriendApplyInfo;
                    // The local list is cleared before copying, so a reply that is not a
                    // FriendApplyInfo leaves it empty and the tab shows no rows.
                    GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Clear();

				                                                        if (info != null)
				                                                        {
				                                                            foreach (var friendInfo in info.friends_apply_info)
				                                                            {
				                                                                Debug.LogError("add::"+friendInfo.id);


				                                                                // Each server entry is wrapped in a new FriendInfo,
				                                                                // so this list holds the same type as the other two.
				                                                                GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Add(new FriendInfo(friendInfo));
				                                                            }
                                                                            Debug.LogError("count::" + GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Count);
				                                                        }

				                                                        InitFriendsApplyButton();
				                                                        
				                
				                                                        return; 
				                
				                                                        }, ListType.applyList);
				
			}
			if(button.name == "AddFriendsButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				FriendsListButton.GetComponentInChildren<UILabel>().color = Color.white;
				FriendsListButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-6,-6,-10);
				
				FriendsRequestButton.GetComponentInChildren<UILabel>().color = Color.white;
				FriendsRequestButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-2,-6,-10);
				
				AddFriendsButton.GetComponentInChildren<UILabel>().color = Color.yellow;
				AddFriendsButton.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(0,-2,-10);
				
				currentTipsType = DistinctionTipsType.FriendsAddListTips;
				
				// Recommendations come from the cached friends_add_info; no request is sent.
				InitFriendsRecomButton();
				
			}
			
			// Needs a selected row: OpengPrivateChat sets up the main and chat windows, then the
			// chat window is found by object name and opened on the friend's name.
			if(button.name == "PrivateChatButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				if(currentClickFriendButton != null)
				{
					OpengPrivateChat();
                    GameObject.Find("ChatWindow").GetComponent<ChatWindow>().PrivateChatToOther(currentClickFriendButton.GetFriendName());
                    HideWindow(true);
				}
			}		
			if(button.name == "DeleteButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				// Only the delete request is sent here; RefreshButton runs at once and again in
				// OnDeleteFriendScuess once the row is gone.
				GetDeleteFriendsData();
				RefreshButton();
			}
			
			if(button.name == "AddFriendsRecomButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				AddFriendsRequseData();
			}

			if(button.name == "AddAllButton")
			{
				    GameManager.GetInstance().AudioManager.AddSound("button_normal");  
                    AddAllButtonRequseData();
			}

            if (button.name == "Button_Ingore")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				// Ignore only clears the rows on screen; no request is sent and the cached apply
				// list keeps its entries.
				DestroyButton();
			}

			if(button.name == "AgreeButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				AgreeRequseData();
			}

			if(button.name == "FefuseButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				FefuseRequseData();
			}
		
			if(button.name == "QuireButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				// An empty search box shows the @friends24 banner instead of searching.
				if(!string.IsNullOrEmpty(InputName.text))
				{
					SearchUserData(InputName.text);
				}
				else
				{
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends24"));

				}
			}

			if(button.name == "SeeFriendsButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				// GardeWindow reads the selected row's id, so a row must have been selected before
				// this button is used.
				GardeWindow();
                HideWindow(true);
			}   
			if(button.name == "BgCollider")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal"); 
				ShowDistinctionTips(false); 
			}
		}

		/// <summary>
		/// Reopens the main window and sets the chat window's after-open callback to slide the chat
		/// out. It does not open the chat itself; callers do that afterwards.
		/// </summary>
		public void OpengPrivateChat()
		{
			FriendsWindowControl control = (GameManager.GetInstance().UIControlManager.GetControl<FriendsWindowControl>() as FriendsWindowControl);
			control.OpenMainWindow();

		    var chatWin = GameManager.GetInstance().NGUIManager.GetWindowByType<ChatWindow>() as ChatWindow;
            chatWin.OnFinishAnimationOpenWindow = () =>
		    {
		        chatWin.MoveChatWindow(MoveInOut.moveOut);
		    };
		}

		private void GardeWindow()
		{
			GardenWindowControl control = (GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl);
            control.OpenGarden(currentClickFriendButton.GetFriendId(), null);


		}
		
		
        /// <summary>
        /// Asks the server for the user by name. The reply opens SearchUserWindowTips, marks it as
        /// a friend or a stranger, then fills it. The label text set this way later decides what
        /// the tip's button does.
        /// </summary>
        private void SearchUserData(string name)
		{

			GameManager.GetInstance().Friendmanager.SendSearchUser(null,
				                                                       delegate(object obj)
			{
				FriendInfo info = obj as FriendInfo;
				GameObject searchGo = GameManager.GetInstance().NGUIManager.OpenWindow("SearchUserWindowTips");

			    foreach (var friendInfo in GameManager.GetInstance().Friendmanager.friendData.friends_info)
			    {

			        // Plain case-sensitive equality against the typed name, not the name in the
			        // returned record.
			        if (friendInfo.name == name)
			        {

			            searchGo.GetComponent<SearchUserWindowTips>().isFriends();
			            searchGo.GetComponent<SearchUserWindowTips>().InitSearchPlayer(info);
			            return;
			        }
			    }
			    searchGo.GetComponent<SearchUserWindowTips>().notFriends();

			    searchGo.GetComponent<SearchUserWindowTips>().InitSearchPlayer(info);
			}, name);
		}

		/// <summary>
		/// Refusal sends the selected row's id; the row is removed only in FefuseRequseScuess,
		/// after the server replies with success.
		/// </summary>
		private void FefuseRequseData()
		{
			if(currentClickFriendButton != null)
			{
				GameManager.GetInstance().Friendmanager.SendAgreeAndRefuse(null,FefuseRequseScuess,currentClickFriendButton.GetFriendId(),Agree_RefuseType.REFUSE);
			}

		}
		
		/// <summary>
		/// Works on whatever row is selected when the reply arrives, which may not be the row the
		/// request was sent for.
		/// </summary>
		private void FefuseRequseScuess()
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends21"));
			GameObject.Destroy(currentClickFriendButton.gameObject);
			ShowDistinctionTips(false);
			RefreshButton();
		}

		private void AgreeRequseData()
		{
			if(currentClickFriendButton != null)
			{
				GameManager.GetInstance().Friendmanager.SendAgreeAndRefuse(null,AgreeRequseScuess,currentClickFriendButton.GetFriendId(),Agree_RefuseType.AGREE);
				
			}

		}
		
		/// <summary>
		/// Adds the id to the local friends data, then removes the row and hides its tip.
		/// </summary>
		private void AgreeRequseScuess()
		{
			GameManager.GetInstance().Friendmanager.AddFriend(currentClickFriendButton.GetFriendId());
			GameObject.Destroy(currentClickFriendButton.gameObject);
			ShowDistinctionTips(false);
			RefreshButton();
		}
		/// <summary>
		/// Sends one request for every entry of the request list when that tab is current, and of
		/// the recommended list otherwise. Ids are joined with commas, e.g. ids 5, 9 and 12 give
		/// "5,9,12"; an empty list gives an empty string.
		/// </summary>
		private void AddAllButtonRequseData()
		{
			List<FriendInfo> players = currentTipsType == DistinctionTipsType.FriendsApplyListTips ? GameManager.GetInstance().Friendmanager.friendData.friends_apply_info : GameManager.GetInstance().Friendmanager.friendData.friends_add_info;
			List<string> strList=new List<string>();
			int count=  players.Count;
			
			for(int i=0;i<count;i++)
			{
				// Every id except the last gets a trailing comma.
				if(i==count-1)
				{
					strList.Add(players[i].id.ToString());
					
				}
				else
				{
					strList.Add(players[i].id.ToString()+",");
					
				}
			}
			string strLast = string.Empty;
			foreach(var item in strList)
			{
				strLast+=item;
			}
			Debug.LogError(strLast);
			GameManager.GetInstance().Friendmanager.SendAllAgreeAndRefuse(null,OnAddAllFriendScuess,Agree_RefuseType.ALL,6,strLast);
			
			
			
		}
		
		/// <summary>
		/// Clears the rows on screen; the cached lists are not changed here.
		/// </summary>
		private void OnAddAllFriendScuess()
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends06"));
			DestroyButton();
			
		}

		/// <summary>
		/// Unlike agree and refuse, the tip is hidden as soon as the request is sent, not in the
		/// success callback.
		/// </summary>
		public void AddFriendsRequseData()
		{
			if(currentClickFriendButton != null)
			{
				GameManager.GetInstance().Friendmanager.SendAgreeAndRefuse(null,OnAddFriendScuess,currentClickFriendButton.GetFriendId(),Agree_RefuseType.AGREE_ADD);
				ShowDistinctionTips(false);
			}

		}
		
		private void OnAddFriendScuess()
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends06"));
			GameObject.Destroy(currentClickFriendButton.gameObject);
			RefreshButton();
			
		}
		
		/// <summary>
		/// When repositionNow is set, NGUI's UIGrid re-lays out its children on its next update.
		/// </summary>
		private void RefreshButton()
		{
			PlayerButtonRoot.GetComponent<UIGrid>().repositionNow = true;
		}
		
		private void GetDeleteFriendsData()
		{
			if(currentClickFriendButton != null)
			{
				GameManager.GetInstance().Friendmanager.SendDelFriend(null,OnDeleteFriendScuess,currentClickFriendButton.GetFriendId());

			}


		}
		
		private void OnDeleteFriendScuess()
		{
			if(currentClickFriendButton != null)
			{
				GameManager.GetInstance().Friendmanager.DeleteFriend(currentClickFriendButton.GetFriendId());
				
				GameObject.Destroy(currentClickFriendButton.gameObject);
				ShowDistinctionTips(false);
				RefreshButton();
			}
			
		}

		/// <summary>
		/// Object.Destroy is deferred to the end of the frame, so childCount stays fixed during the
		/// loop and each index reaches a different child.
		/// </summary>
		private void DestroyButton()
		{
			for(int i = 0; i < PlayerButtonRoot.transform.childCount; i++)
			{
				GameObject child = PlayerButtonRoot.transform.GetChild(i).gameObject;
				GameObject.Destroy(child);
			}
		}

		/// <summary>
		/// With true, picks the tip for the current tab and parents it under the selected row's
		/// TipsObject child, so a row must be selected and have that child. With false, returns the
		/// shown tip to TipsRoot and hides it with the background catcher; it does nothing if no
		/// tip has been shown.
		/// </summary>
		public void ShowDistinctionTips(bool isShow)
		{
			if(isShow)
			{
				switch(currentTipsType)
				{
				case DistinctionTipsType.FriendsListTips:
					currentTipsGo = FriendsWindowTips;
					break;
				case DistinctionTipsType.FriendsApplyListTips:
					currentTipsGo = FriendRequestWindowTips;
					break;
				case DistinctionTipsType.FriendsAddListTips:
					currentTipsGo = FriendRecommendWindowTips;	
					break;
				}
				currentTipsGo.transform.parent = currentClickFriendButton.transform.FindChild("TipsObject");
				// Places the tip at the child's origin, offset -8 on z.
				currentTipsGo.transform.localPosition = Vector3.forward * -8;
				// The screen-sized catcher is enabled before the tip becomes visible.
				SetTipsCollider();
				currentTipsGo.gameObject.SetActive(true);
				
			}
			else if(currentTipsGo != null)
			{
				BgCollider.gameObject.SetActive(false);
				currentTipsGo.transform.parent = TipsRoot;
				currentTipsGo.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Sizes the catcher's BoxCollider to the screen in pixels, e.g. 1280 by 720, with z set to
		/// 0 by the Vector2. If BgCollider has no BoxCollider, one is added to the tip object
		/// instead.
		/// </summary>
		private void SetTipsCollider()
		{
			BgCollider.gameObject.SetActive(true);
			BoxCollider boxCollider = BgCollider.collider as BoxCollider;
			if(boxCollider != null)
			{
				boxCollider.size = new Vector2(Screen.width,Screen.height);
			}
			else
			{
				boxCollider = currentTipsGo.AddComponent<BoxCollider>();
				boxCollider.size = new Vector2(Screen.width,Screen.height);
			}
		}

		private enum DistinctionTipsType
		{
			FriendsListTips,
			FriendsApplyListTips,
			FriendsAddListTips,
		}

        /// <summary>
        /// Request tab: Add All and Ignore appear only when there are requests; search is hidden
        /// either way.
        /// </summary>
        private void isApplyListNull()
        {

            buttom.gameObject.SetActive(true);
            if (GameManager.GetInstance().Friendmanager.friendData.friends_apply_info.Count == 0)
            {
                AddAllButton.gameObject.SetActive(false);
                Button_Ingore.gameObject.SetActive(false);
                SearchBag.gameObject.SetActive(false);
            }
            else
            {
                AddAllButton.gameObject.SetActive(true);
                Button_Ingore.gameObject.SetActive(true);
                SearchBag.gameObject.SetActive(false);

            }
        }
        /// <summary>
        /// Recommendation tab: search is always shown and Ignore always hidden; Add All appears
        /// only when there are recommendations.
        /// </summary>
        private void isAddListNull()
        {
            buttom.gameObject.SetActive(true);
            if (GameManager.GetInstance().Friendmanager.friendData.friends_add_info.Count == 0)
            {
                AddAllButton.gameObject.SetActive(false);
                Button_Ingore.gameObject.SetActive(false);
                SearchBag.gameObject.SetActive(true);
            }
            else
            {
                AddAllButton.gameObject.SetActive(true);
                Button_Ingore.gameObject.SetActive(false);
                SearchBag.gameObject.SetActive(true);

            }
        }


	}
