/*
 * Opens a GridTips window for the assigned organism when the button is pressed and attaches it
 * under this object. Release events hide it.
 */
using UnityEngine;

public class GridButton : pvz_monobase {

			GridTips gridTip=null;
			public OrganismsInfo org=null;
				void OnPress(bool isDown)
				{
						// A tip opens only on a press while none is held. A release, or a press
						// while gridTip is already set, goes to the hide branch.
						if (isDown &&gridTip==null ) {
				
								ShowTips ();
						} else {
								hideTips ();			
						}
				}

				void ShowTips()
				{
                    if (org != null)
                    {
                        gridTip = GameManager.GetInstance().NGUIManager.OpenWindow<GridTips>("GridTips");
                        gridTip.InitPanel(org);
                        gridTip.gameObject.transform.parent = this.gameObject.transform;
                    }

				}
				void hideTips()
				{
                    if(gridTip!=null)
                        gridTip.HideWindow(true);

				}
}
