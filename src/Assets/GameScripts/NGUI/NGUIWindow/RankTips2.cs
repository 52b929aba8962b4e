/*
 * Window whose InitTips fills label with the localized @FriendsRankTips2 text.
 */
using UnityEngine;

	public class RankTips2 : NGUI_windowBase
	{
		public UILabel label;
	
		public RankTips2 ()
		{
		}

		public void InitTips ()
		{
			label.text=GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@FriendsRankTips2");
		}
    
	}
