/*
 * Fills one arena reward row: the rank band it covers, a claimed or claimable stamp, and one tool
 * icon per reward item. InitAwardInfo looks up the fellowship control and stores the row data and
 * claim state. It then runs InitAwardData before InitAwardToolsData.
 */
using UnityEngine;

public class FellowshipArenaAwardInfo : MonoBehaviour {
	
	public ArenaAwardInfo ArenaAwardInfo;
	public FellowshipWindowControl FSCon;
	public UILabel Rank;
	public UISprite getState;
	private int canGet;


	//存放物品的跟节点,和Boss的info跟节点分开
	public GameObject arenaAward_root;
	public UITable arenaAward_Table;
	
	private string min_rank = string.Empty;
	private string max_rank = string.Empty;
	public void InitAwardInfo(ArenaAwardInfo item, int canGet)
	{
		this.FSCon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		this.ArenaAwardInfo = item;

		this.canGet = canGet;
		
		InitAwardData();
		InitAwardToolsData();
		
	}
	
	
	//初始化radio数据
	private void InitAwardData(){
		
		int awardState = this.ArenaAwardInfo.award;
		// The stamp appears only when the row's award flag is 1. In that case canGet 0 shows
		// Finish and 1 shows IsGet, and each branch also copies the value to the shared control.
		if(awardState==1)
		{
			//0為可以領取,1位已領取
			if(canGet ==0)
			{
				FSCon.canGet=0;  //==0为可领取
				getState.gameObject.SetActive(true);
				getState.spriteName="Finish";
			}else if(canGet==1){
				FSCon.canGet=1;//==1为已领取
				getState.gameObject.SetActive(true);
				getState.spriteName="IsGet";
			}
			
		}
		
		// A min_rank of 0 is shown as 1, so a row with min 0 and max 3 reads as ranks 1 to 3.
		if(this.ArenaAwardInfo.min_rank==0)
		{
			min_rank="1";
		}else{
			min_rank=this.ArenaAwardInfo.min_rank.ToString();
		}
		
		max_rank =this.ArenaAwardInfo.max_rank.ToString();
		
		
		Rank.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward02",
		                                                                        min_rank,max_rank);
	}
	

	#region  物品
	
	
	public void InitAwardToolsData()
	{
		//把数据放到table里
		int childCount = 0;
		
		foreach( AwardTool item in ArenaAwardInfo.tool)
		{
			// Each tool prefab is put under arenaAward_root and reset to zero position and unit
			// scale before InitTools fills it.
			GameObject tool = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("FSArenaAwardTool");
			tool.transform.parent = arenaAward_root.transform;
			tool.transform.localPosition = Vector3.zero;
			tool.transform.localScale = Vector3.one;
			tool.GetComponent<FellowshipArenaAwardTool>().InitTools(item.id,item.amount);
			childCount++;
		}
	}
	
	#endregion
}
