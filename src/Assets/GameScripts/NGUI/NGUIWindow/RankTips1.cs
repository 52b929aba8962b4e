/*
 * Window whose InitRankTips1 fills desc with the localized @FriendsRankTips1 text.
 */
using UnityEngine;

	public class RankTips1 : NGUI_windowBase
	{
		public UILabel desc;
		
		public RankTips1 ()
		{
		}

		public void InitRankTips1 ()
		{
			desc.text=GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@FriendsRankTips1");
		}
	}
