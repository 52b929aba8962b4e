/*
 * Same press-and-hold behaviour as RankButton, but with the RankTips2 window filled by InitTips.
 * Holding opens it under this button from LateUpdate, and release destroys the object named
 * RankTips2.
 */
using System;
using UnityEngine;

	public class Tips2 : NGUI_buttonBase
	{
		private GameObject WinRate;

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
				GameObject g_GC = GameObject.Find("RankTips2");
				UnityEngine.Object.Destroy(g_GC);
			}  
		}



		/// <summary>
		/// Opens only while WinRate is null, so at most once per hold.
		/// </summary>
		void LateUpdate(){  
			if(pressed && WinRate==null){  
				OpenRankTips2();      
			}  
		}
		private void OpenRankTips2()
		{
			isShowing=true;
			WinRate = GameManager.GetInstance().NGUIManager.OpenWindow("RankTips2");
			WinRate.transform.parent=this.gameObject.transform;
			WinRate.GetComponent<RankTips2>().InitTips ();
			
		}
	}
