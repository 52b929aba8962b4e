using UnityEngine;

/// <summary>
/// 战斗标题栏: 双方玩家信息、回合数、Boss血条
/// </summary>
public class BattleTitle : NGUI_windowBase {
	//我方玩家
	public UISprite MyHead;
	public UILabel MyName;
	public UILabel MyLevel;
	public UISprite MyVip;
	
	//对方玩家
	public GameObject EnemyRoot;
	public UISprite EnemyHead;
	public UILabel EnemyName;
	public UILabel EnemyLevel;
	public UISprite EnemyVip;
	
	//Boss
	public GameObject BossRoot;
	public UILabel BossName;
	public UILabel BossBloodLabel;
	public UISlicedSprite BossBooldBar;
	
	//回合数
	public UILabel HuiHeLabel;
	
	/// <summary>
	/// 显示玩家信息, 没有对方玩家(打怪)时隐藏对方
	/// </summary>
	public void InitUIData(PlayerDataClass.PlayerInfo myInfo, PlayerDataClass.PlayerInfo enemyInfo = null) {
		BossRoot.SetActive(false);
		HuiHeLabel.text = string.Empty;
		SetPlayerInfo(myInfo, MyHead, MyName, MyLevel, MyVip);
		EnemyRoot.SetActive(enemyInfo != null);
		if (enemyInfo != null) {
			SetPlayerInfo(enemyInfo, EnemyHead, EnemyName, EnemyLevel, EnemyVip);
		}
	}
	
	/// <summary>
	/// 秘境Boss战: 显示Boss名称和血条
	/// </summary>
	public void ShowBossTitle(StoneFuBenInfo storeFuBenInfo) {
		InitUIData(GameManager.GetInstance().PlayerManager.playerInfo);
		BossRoot.SetActive(true);
		BossName.text = storeFuBenInfo.name;
		BossBloodLabel.text = string.Empty;
		BossBooldBar.transform.localScale = new Vector3(518, 26, 1);
	}
	
	/// <summary>
	/// 更新Boss血量
	/// </summary>
	public void SetBossBlood(decimal hp, decimal maxHp) {
		BossBloodLabel.text = hp.ToString("f0") + "/" + maxHp.ToString("f0");
	}
	
	/// <summary>
	/// 更新回合数, 每两次换边为一回合
	/// </summary>
	/// <param name="huihe">换边次数</param>
	/// <param name="totalCount">总回合数</param>
	public void UpdateHuiHe(int huihe, int totalCount) {
		HuiHeLabel.text = (huihe / 2 + 1) + "/" + totalCount;
	}
	
	private void SetPlayerInfo(PlayerDataClass.PlayerInfo info, UISprite head, UILabel name, UILabel level, UISprite vip) {
		head.spriteName = info.head_id.ToString();
		name.text = info.name;
		level.text = "LV." + info.level;
		vip.gameObject.SetActive(!info.VipIsTimeOut());
		vip.spriteName = info.VIP_level.ToString();
	}
}
