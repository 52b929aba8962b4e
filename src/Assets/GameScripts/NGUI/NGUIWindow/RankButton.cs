/*
 * While the button is held, LateUpdate opens a RankTips1 window under it and fills its text, once
 * per hold while ranktips is null. A fresh press sets pressed; any other OnPress call, such as the
 * release, clears it and destroys the object named RankTips1.
 */
using System;
using UnityEngine;

	public class RankButton : NGUI_buttonBase
	{
		private GameObject ranktips;

		private bool isShowing;

		public bool pressed=false;  


		public override void DoClickEvent ()
		{
			base.DoClickEvent ();
			if(isShowing)
			{
				isShowing=false;
			}
		}


		void OnPress(bool isPressed)  
		{  
			if(isPressed && !pressed){  
				pressed=true;            
			}  
			else{  
				pressed=false;  
				GameObject g_GC = GameObject.Find("RankTips1");
				UnityEngine.Object.Destroy(g_GC);
			}  
		}



		void LateUpdate(){  
			if(pressed && ranktips==null){  
				OpenRankTips();      
			}  
		}
		private void OpenRankTips()
		{
			isShowing=true;
			ranktips = GameManager.GetInstance().NGUIManager.OpenWindow("RankTips1");
			ranktips.transform.parent=this.gameObject.transform;
			ranktips.GetComponent<RankTips1>().InitRankTips1 ();

		}
	}
