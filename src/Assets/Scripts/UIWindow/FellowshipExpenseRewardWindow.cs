/*
 * Builds the spending-reward panel from the shared control's expenseRewardData. Init fills the
 * title with num, pre and next and sets the button labels. InitExContenInfo then clears the grid
 * and creates one FellowshipExContent row per store entry, each set up through
 * FellowshipExRewardInfoWindow.InitExContent. Afterwards it calls initExpenseAwardBtn on the
 * FellowshipWindow object, so this runs after every row has had its chance to raise the control's
 * canGet flag.
 */
using UnityEngine;

public class FellowshipExpenseRewardWindow : MonoBehaviour
{
	public UILabel title;//消费
	private FellowshipWindowControl FScon;
	public UILabel	getExpenseAwardBtnWord;
	public UILabel 	rechargeBtnWord;
	public GameObject expense_root;
	public UIGrid  exContentTable;
	
	public void Init()
	{
		FScon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		int num=FScon.expenseRewardData.num;
		int pre=FScon.expenseRewardData.pre;
		int next=FScon.expenseRewardData.next;
		title.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityXFJL02",num.ToString(),pre.ToString(),next.ToString(),string.Empty,string.Empty);
		getExpenseAwardBtnWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@giftsWindow007");
		rechargeBtnWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@giftsWindow006");
		InitExContenInfo();
	}
	
    /// <summary>
    /// Needs FScon, which only Init assigns; calling this first on a fresh instance reaches an
    /// unset FScon.
    /// </summary>
    public void InitExContenInfo()
	{
		NGUIManager.ClearUIGrid(this.exContentTable);	
		int count=0;
		for(int i=0;i<FScon.expenseRewardData.store.Count;i++)
		{
			GameObject go = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("FellowshipExContent");
			go.transform.parent=expense_root.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = FScon.SetNumName(count);
			
			go.GetComponent<FellowshipExRewardInfoWindow>().InitExContent(FScon.expenseRewardData.store[i]);
			count++;
		}
		
		exContentTable.repositionNow=true;
		FellowshipWindow FSW= GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
		FSW.initExpenseAwardBtn();
	}
	
	
}
