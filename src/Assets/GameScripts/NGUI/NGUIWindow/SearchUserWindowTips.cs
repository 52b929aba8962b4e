/*
 * Pop-up showing one searched player. InitSearchPlayer fills name, level, head sprite, rank, win
 * rate, VIP badge and last-login text, and isFriends or notFriends sets the description and button
 * label. A click reads that label back: for a friend it closes the friends window and opens a
 * private chat, and for anyone else it sends an add request with the stored PlayerID. One of
 * isFriends or notFriends must run before the click, as FriendsWindow.SearchUserData does.
 */
using UnityEngine;


	public class SearchUserWindowTips : NGUI_windowBase {
		public UILabel RankLabel;
		public UILabel TimeLabel;
		public UILabel WinningLabel;
		public UILabel LevelLabel;
		public UILabel NameFrienfsLabel;
		public UILabel VIPLabel;
		
		public UISprite HeadIconSprite;
		public UILabel DescriptionLabel;
		public UILabel ButtonLabel;
		
	    public GameObject VIP;

        private FriendInfo friendInfoData;

        /// <summary>
        /// Id kept from InitSearchPlayer for the add request.
        /// </summary>
        private int PlayerID;

	    /// <summary>
	    /// Read once when the component is created, so every elapsed time is measured against this
	    /// snapshot of the server time.
	    /// </summary>
	    private int serverTime = GameManager.GetInstance().Friendmanager.friendData.server_time;

        private LanguageManager str = GameManager.GetInstance().LanguageManager;

	    public void InitSearchPlayer(FriendInfo SearchPlayerData)
		{
            PlayerID = SearchPlayerData.id;

			NameFrienfsLabel.text =  SearchPlayerData.name.ToString();
			LevelLabel.text = SearchPlayerData.level.ToString();

			HeadIconSprite.spriteName = SearchPlayerData.head_id.ToString();
			RankLabel.text =SearchPlayerData.rank.ToString();
			// Win rate is shown as given with a percent sign, e.g. 55 gives 55%.
			WinningLabel.text =SearchPlayerData.win_rate.ToString()+"%";
			
			isVIP(SearchPlayerData);
            ShowLoginTime(SearchPlayerData);
		}

	    public void ShowLoginTime(FriendInfo timeLogin)
	    {
	        int logintime = timeLogin.logined_time;

            int time = serverTime - logintime;

	        if (time < 60 )
	        {
                TimeLabel.text = str.GetLanguageByName("@FriendsTime1");

	        }
	        else if (60 <= time && time < 3600)
	        {
	            TimeLabel.text = (time/60).ToString()+str.GetLanguageByName("@FriendsTime2");

	        }
	        else if (3600 <= time && time < 3600*24)
	        {
	            TimeLabel.text = (time / 3600).ToString() + str.GetLanguageByName("@FriendsTime3");

	        }
	        else if (3600*24 <= time && time < 3600*24*30)
	        {
	            TimeLabel.text = (time / (3600*24)).ToString() + str.GetLanguageByName("@FriendsTime4");

	        }
	        else if (3600*24*30 <= time && time < 3600*24*365)
	        {
	            TimeLabel.text = (time / (3600*24*30)).ToString() + str.GetLanguageByName("@FriendsTime5");

	        }
	        else if (time >= 3600*24*365)
	        {
	            TimeLabel.text = (time / (3600 * 24 * 365)).ToString() + str.GetLanguageByName("@FriendsTime6");

	        }

	    }
	    private void isVIP(FriendInfo vipTime)
	    {
            // Hides the badge once VIP time has expired; otherwise shows VIP plus the level, e.g.
            // VIP3.
            if (vipTime.VipTimeIsTimeOut())
	        {
	            VIP.gameObject.SetActive(false);
	        }
	        else
	        {
	            VIP.gameObject.SetActive(true);
                VIPLabel.text = ("VIP" + vipTime.vip_level).ToString();
	        }
	    }

		public void  isFriends()
		{
		    DescriptionLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends22");

		    ButtonLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends10");
		}
		public void notFriends()
		{
		    DescriptionLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends23");
		    ButtonLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends04");
		}

		public override void ButtonEventBase (GameObject button)
		{
			base.ButtonEventBase(button);
			if(button.name == "CloseButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal");  
				HideWindow(true);
			}
            else if (button.name == "FriendsButton")
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal");  

			    // The friends window is opened whatever the label says; its component is needed
			    // for OpengPrivateChat.
			    GameObject go = GameManager.GetInstance().NGUIManager.OpenWindow("FriendsWindow");

				// The label set by isFriends is the friend test: this tip is hidden, the friends
				// window is closed through its controller, and the chat is set up and opened on
				// the shown name.
				if(ButtonLabel.text == GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends10"))
				{
					HideWindow(true);
                    var control = GameManager.GetInstance().UIControlManager.GetControl("FriendsWindowControl") as FriendsWindowControl;
                    control.CloseFriendWindow();
					go.GetComponent<FriendsWindow>().OpengPrivateChat();
					GameManager.GetInstance().NGUIManager.OpenWindow<ChatWindow>("ChatWindow").PrivateChatToOther(NameFrienfsLabel.text);
				}
				if(ButtonLabel.text == GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends04"))
				{
					// The @friends04 label set by notFriends sends an add request instead.
					AddFriendsInfoRequseData();	
				}
			}
		}

	    public void AddFriendsInfoRequseData()
	    {
	        GameManager.GetInstance().Friendmanager.SendAgreeAndRefuse(null, OnAddFriendScuess, PlayerID, Agree_RefuseType.AGREE_ADD);

	    }

        private void OnAddFriendScuess()
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends06"));
            HideWindow(true);

        }





}
