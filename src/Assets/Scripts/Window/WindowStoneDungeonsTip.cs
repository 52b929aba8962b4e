/*
 * Fills a chapter tooltip from the localized keys "@StoneDungeons" plus the id, with suffixes _1
 * and _2 for drops and description; the _3 condition text shows only when actiond is 3, and
 * otherwise that label is hidden.
 */
using UnityEngine;

public class WindowStoneDungeonsTip : NGUI_buttonBase {
	public UILabel Name;
	public UILabel DiaoLuo;
	public UILabel Description;
	public UILabel Condition;
	public int id;
	public int actiond;
	
	public void InitTipsData(int id,int actiond){
		Debug.Log("id"+id);
		Name.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons"+id);
		DiaoLuo.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons"+id+"_1");
		Description.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons"+id+"_2");
		if(actiond==3){
			Condition.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@StoneDungeons"+id+"_3");
		}
		else{
			Condition.enabled=false;
		}
	}
	
}
