/*
 * Opens the friends window through the NGUI manager, builds its friend list and closes the main
 * window. The window is reopened or hidden on request. The FriendsWindow component is kept in
 * friendwin, so CloseFriendWindow does nothing until OpenWindow has run.
 */
using UnityEngine;



	public class FriendsWindowControl : ControlBase
	{
        public FriendInfo SeaFriendInfo;

        public FriendsWindow friendwin;

		public override string GetControlName ()
		{
			return typeof(FriendsWindowControl).ToString();
		}

		public override void OpenWindow ()
		{
			base.OpenWindow ();
			// OpenWindow gives back the window GameObject; only its FriendsWindow component is
			// stored.
			friendwin = GameManager.GetInstance().NGUIManager.OpenWindow("FriendsWindow").GetComponent<FriendsWindow>();
			friendwin.InitFriendsWindow();
			CloseMainWindow();
		}
        public void CloseFriendWindow()
        {
            if (friendwin != null)
            {
                friendwin.HideWindow(true);
            }
        }

	    private void CloseMainWindow()
		{
			MainWindowControl controls =(GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
			controls.CloseWindow();

		}

		public void OpenMainWindow()
		{
			MainWindowControl control = (GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl);
			control.OpenWindow();
		}

	}
