/*
 * Builds the fellowship arena tab: activity dates, the player's level band and rank, and one
 * reward row per award in the control's arena rank data. It can also grant rewards locally. Init
 * reads the rank and the is_reward flag from FellowshipWindowControl, copies the flag into the
 * control's canGet, and calls InitAwardInfo. InitAwardInfo rebuilds the grid, keeps each award in
 * hash under its index and updates the claim button. GetRankAward maps the rank to one of four
 * bands and adds that band's tools to the warehouse, and addToolSucMsg then syncs with the
 * warehouse and reloads the arena data.
 */
using System.Collections;
using UnityEngine;

public class FellowshipArenaWindow : MonoBehaviour {
	
	public UILabel ActivityTime;
	public UILabel RankRange;
	public UILabel Describe;
	public UILabel MyRank;
	public UILabel MyRankWord;
	private string PlayerRank;
	private string is_reward;
	private FellowshipWindowControl FScon;
	public UILabel getArenaAwardBtnWord;

	//存放物品的跟节点,和Boss的info跟节点分开
	public GameObject ArenaAward_offset;
	public UIGrid ArenaAward_Grid;
	private ArenaAwardInfo arenaAwardInfo;
	/// <summary>
	/// Maps list index to ArenaAwardInfo. GetRankAward reads indexes 0 to 3 as the rank bands 1-3,
	/// 4-19, 20-49 and 50-100.
	/// </summary>
	private Hashtable hash = new Hashtable();
	public void Init(FellowshipArenaRankInfo arenaRankInfo)
	{
		FScon = GameManager.GetInstance().UIControlManager.CreateControl<FellowshipWindowControl>() as FellowshipWindowControl;
		// 开始时间
		string day_start =FScon.getTime(arenaRankInfo.start);
		
		// 结束时间
		string day_end =FScon.getTime(arenaRankInfo.end);
		
		ActivityTime.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityCZLB01",
		                                                                                day_start,day_end);
		Describe.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityDJCJL01");
		MyRankWord.text =GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward01");

		getArenaAwardBtnWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@giftsWindow007");
		
		int level=GameManager.GetInstance().PlayerManager.playerInfo.level;
		
		
		// Each check covers ten levels, so level 25 matches only the 20 to 29 band. Below level
		// 10, or from 110 up, the label keeps whatever text it had.
		if(level >9 && level<20)
		{
			RankRange.text="Lv.10 - Lv.19";
		}
		if(level > 19 && level<30)
		{
			RankRange.text="Lv.20 - Lv.29";
		}
		if(level > 29 && level<40)
		{
			RankRange.text="Lv.30 - Lv.39";
		}
		if(level > 39 && level<50)
		{
			RankRange.text="Lv.40 - Lv.49";
		}
		if(level > 49 && level<60)
		{
			RankRange.text="Lv.50 - Lv.59";
		}
		if(level > 59 && level<70)
		{
			RankRange.text="Lv.60 - Lv.69";
		}
		if(level > 69 && level<80)
		{
			RankRange.text="Lv.70 - Lv.79";
		}
		if(level > 79 && level<90)
		{
			RankRange.text="Lv.80 - Lv.89";
		}
		if(level > 89 && level<100)
		{
			RankRange.text="Lv.90 - Lv.99";
		}
		if(level > 99 && level<110)
		{
			RankRange.text="Lv.100 - Lv.109";
		}
		//名次現實
		PlayerRank = FScon.FSArenaRankData.rank.rank.ToString();
		
		// Rank 0 means the player has no rank, so a text from the language table is shown instead.
		if(PlayerRank=="0")
		{
			MyRank.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@RankReward10");
		}else{
			MyRank.text=PlayerRank;
		}
		
		is_reward = FScon.FSArenaRankData.rank.is_reward;
		// The flag text maps to canGet as follows: "0" claimable, "1" already claimed, "-1" not
		// claimable; any other text leaves canGet unchanged.
		if(is_reward=="0")//可領取
		{
			FScon.canGet=0;
		}else if(is_reward =="1"){//己領取,這裡並不需要這個判斷
			FScon.canGet=1;
		}else if (is_reward =="-1")//不可領取
		{
			FScon.canGet=-1;
		}
		
		InitAwardInfo(arenaRankInfo,FScon.canGet);
		
	}
	
	public void InitAwardInfo(FellowshipArenaRankInfo arenaRankInfo,int canGet)
	{
		//清空ArenaAward_Grid这个容器中的物品
		NGUIManager.ClearUIGrid (ArenaAward_Grid);
		// Clearing first lets Init run again without Hashtable.Add throwing on keys that already
		// exist.
		if(hash!=null)
			hash.Clear();
		//把数据放到table里
		int childCount = 0;
		for(int i=0,max=FScon.FSArenaRankData.award.Count;i<max ;i++)
		{
			GameObject award = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("FSArenaAwardContent");
			award.transform.parent = ArenaAward_offset.transform;
			award.transform.localPosition = Vector3.zero;
			award.transform.localScale = Vector3.one;
			award.name = FScon.SetNumName(childCount);
			// Every row gets the same parsed is_reward flag, and a non-numeric flag makes
			// int.Parse throw here.
			award.GetComponent<FellowshipArenaAwardInfo>().InitAwardInfo(FScon.FSArenaRankData.award[i],int.Parse(is_reward));
			hash.Add(i,FScon.FSArenaRankData.award[i]);
			childCount++;
		}
		
		ArenaAward_Grid.repositionNow = true;
		FellowshipWindow fscon = GameObject.Find("FellowshipWindow").GetComponent<FellowshipWindow>();
		//这里处理领奖按钮的亮灭
		fscon.iniArenaAwardBtn(canGet);
	}
	
	
	//领取竞技场勋章
	public void GetRankAward(){
		FScon = GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		// PlayerRank is the text stored by Init, so Init must run first. A rank of 0 matches none
		// of the bands, and nothing is granted.
		int rank=int.Parse(PlayerRank);
		Debug.LogError("your rank is :"+rank);

		if(rank>100){//名次没有100以后
			return;
		}
		// Each band can be claimed once per control: its counter goes up for every tool added, so
		// after the first claim it is at least 1 and the band is skipped. Example: rank 12 uses
		// hash[1].
		if(rank>=1&&rank<=3&&FScon.canGETarenaRank1<1){
			arenaAwardInfo = this.hash[0] as ArenaAwardInfo;
			foreach(AwardTool item in arenaAwardInfo.tool){
				int toolId=item.id;
				int toolNum=item.amount;
				GameManager.GetInstance().WareHouseManager.AddTool(toolId,toolNum);
				FScon.canGETarenaRank1++;
				Debug.LogError("we add some gooods to your warehouse , this toolID:"+toolId+",this toolNum : "+ toolNum);
			}
			addToolSucMsg();
		}else if(rank>=4&&rank<=19&&FScon.canGETarenaRank2<1){
			arenaAwardInfo = this.hash[1] as ArenaAwardInfo;
			Debug.LogError("this is 4-19 award info = "+arenaAwardInfo);
			foreach(AwardTool item in arenaAwardInfo.tool){
				int toolId=item.id;
				int toolNum=item.amount;
				Debug.LogError("we add some gooods to your warehouse , this toolID:"+toolId+",this toolNum : "+ toolNum);
				GameManager.GetInstance().WareHouseManager.AddTool(toolId,toolNum);
				FScon.canGETarenaRank2++;
            }
				addToolSucMsg();
		}else if(rank>=20&&rank<=49&&FScon.canGETarenaRank3<1){
			arenaAwardInfo = this.hash[2] as ArenaAwardInfo;
			foreach(AwardTool item in arenaAwardInfo.tool){
				int toolId=item.id;
				int toolNum=item.amount;
				GameManager.GetInstance().WareHouseManager.AddTool(toolId,toolNum);
				FScon.canGETarenaRank3++;
                Debug.LogError("we add some gooods to your warehouse , this toolID:"+toolId+",this toolNum : "+ toolNum);
			}
			addToolSucMsg();
		}else if(rank>=50&&rank<=100&&FScon.canGETarenaRank4<1){
			arenaAwardInfo = this.hash[3] as ArenaAwardInfo;
			foreach(AwardTool item in arenaAwardInfo.tool){
				int toolId=item.id;
				int toolNum=item.amount;
				GameManager.GetInstance().WareHouseManager.AddTool(toolId,toolNum);
				FScon.canGETarenaRank4++;
                Debug.LogError("we add some gooods to your warehouse , this toolID:"+toolId+",this toolNum : "+ toolNum);
			}
			addToolSucMsg();
		}
	}
	//添加物品信息到仓库
	public void addToolSucMsg()
	{	
		// The banner and the arena data reload happen only when both the control's send and the
		// warehouse's addToolSuc report success.
		bool isSuc=FScon.SendMsgToWareHouse();
		
		if(isSuc&&GameManager.GetInstance().WareHouseManager.addToolSuc)
		{
			string bannerStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(bannerStr);
			GameManager.GetInstance().FellowshipMananger.GetArenaRankInfo(null);
		}
	}
}
