/*
 * Tooltip for a single cave. It shows the localized chapter name with the cave number, a boss
 * marker, the guaranteed drop, the possible drops with icons, and the first-clear reward when it
 * applies. Tool names and icons are looked up through ToolManager by reward id.
 */
using UnityEngine;

public class WindowStoneDungeonsCaveTips : NGUI_windowBase {
	public UILabel Name;
	public UISlicedSprite BossSignal;
	
	public UITexture[] RewardTexture;
	public UITexture RewardFirstTexture;
	public UITexture RewardMustTexture;
	public UILabel DiaoLuoMust;
	public UILabel DiaoLuoPoss;
	public UILabel RewardFirst;
	
	
	void Start () {
		// Shifts the tip 100 units right under caves 01 and 07 and 100 units left under 06 and 12;
		// other parents keep the prefab position.
		if(transform.parent.gameObject.name=="ButtonEachCave01" || 
		   transform.parent.gameObject.name=="ButtonEachCave07")
		{
			transform.localPosition=new Vector3(100,0,-170);
		}
		else if(transform.parent.gameObject.name=="ButtonEachCave06" ||
		        transform.parent.gameObject.name=="ButtonEachCave12")
		{
			transform.localPosition=new Vector3(-100,0,-170);
		}
	}
	
	public void InitCaveTipsData(StoreFuBenSectionInfo data,StoneFuBenInfo Tipsdata,int cavenum){
		
		int Chapid=GameManager.GetInstance().FuBenManager.GetChatperID();
		
		Name.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons"+Chapid)+cavenum;

		if(Tipsdata.Isboss==1 ){
			BossSignal.enabled=true;
		}
		else{
			BossSignal.enabled=false;
		}
		
		// dowmReward[0] is shown as the guaranteed drop, so the list must have at least one entry.
		ToolInfo MustToolInfo=GameManager.GetInstance().ToolManager.GetToolInfoByID(Tipsdata.dowmReward[0].id);
		
		DiaoLuoMust.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons13")+"\n";
		// The bracketed hex prefix is an NGUI color tag that applies to the rest of the line.
		DiaoLuoMust.text+="[46EA0C]      "+MustToolInfo.ToolName+"x"+Tipsdata.dowmReward[0].amount;
		
		DiaoLuoPoss.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons14")+"\n";
		// The remaining entries are possible drops. Entry i uses RewardTexture[i - 1], so
		// RewardTexture needs one slot per extra drop, and entries 2 and 3 get an extra localized
		// note.
		for(int i=1;i<Tipsdata.dowmReward.Count;i++){
			ToolInfo ToolInfo=GameManager.GetInstance().ToolManager.GetToolInfoByID(Tipsdata.dowmReward[i].id);
			RewardTexture[i-1].mainTexture=GameManager.GetInstance().ToolManager.GetIconByToolID(ToolInfo.Toolid) as Texture;
			DiaoLuoPoss.text+="[46EA0C]      "+ToolInfo.ToolName+"x"+Tipsdata.dowmReward[i].amount;
			if(i==2){
				DiaoLuoPoss.text+=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons16");
			}
			else if(i==3){
				DiaoLuoPoss.text+=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons17");
			}
			DiaoLuoPoss.text+="\n";
		}
		
		if(data.Isfirst==1){
			RewardFirst.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons15")+"\n";
			ToolInfo FirstTipDataToolInfo=GameManager.GetInstance().ToolManager.GetToolInfoByID(Tipsdata.FirstReward.id);
			RewardFirst.text+="[46EA0C]      "+FirstTipDataToolInfo.ToolName+"x"+Tipsdata.FirstReward.amount;
		}
		else{
			RewardFirst.enabled=false;
			RewardFirstTexture.enabled=false;
		}
	}
}
