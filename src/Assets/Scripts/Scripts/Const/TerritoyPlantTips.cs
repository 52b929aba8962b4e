/*
 * Sends press and release on this object to a shared TerritoryPlantTipsWindow, which SetOrgInfo
 * must supply first. A press fills that window with this object and its organism info and shows
 * it, and a release hides it.
 */
using UnityEngine;

public class TerritoyPlantTips : pvz_monobase {
		TerritoryPlantTipsWindow TipsWindow ;
		OccupyTerritoryOrganismInfo orginfo=null;
		public void SetOrgInfo(OccupyTerritoryOrganismInfo orginfo,TerritoryPlantTipsWindow tipsWin)
		{
						this.orginfo=orginfo;
						TipsWindow=tipsWin;
		}
		void OnPress(bool isDown)
		{
						if (isDown) {
								ShowTips ();
						} else {
								hideTips ();			
						}
		}
		void ShowTips()
		{
			TipsWindow.initPanel (this.gameObject,orginfo);
			TipsWindow.ShowTips();
			
		}
		void hideTips()
		{
                  TipsWindow.HideTips();
		}

}
