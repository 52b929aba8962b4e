using System;
using UnityEngine;

/// <summary>
/// 战斗场景窗口: 按战报摆放双方生物, 播放开始动画, 显示飘字
/// </summary>
public class BattleWindow : NGUI_windowBase {
	/// <summary>
	/// 战斗对象根节点(生物、子弹、飘字)
	/// </summary>
	public GameObject BattleObjectRoot;
	
	/// <summary>
	/// 开始战斗动画
	/// </summary>
	public GameObject StartAnimation;
	public float StartAnimationTime = 1.5f;
	
	/// <summary>
	/// 血条模板
	/// </summary>
	public BloodBarControl BloodBarTemplate;
	
	/// <summary>
	/// 进攻方第一个站位, 防守方与之左右对称
	/// </summary>
	public Vector3 FirstPosition = new Vector3(-130, 110, 0);
	
	/// <summary>
	/// 站位间距: x 列间距, y 行间距
	/// </summary>
	public Vector2 PositionSpace = new Vector2(150, 120);
	
	/// <summary>
	/// 每列站位数
	/// </summary>
	public int RowCount = 3;
	
	/// <summary>
	/// 初始化战斗场景
	/// </summary>
	public void InitBattleWindow(BattleType battleType, BattleFightReport battleData, bool isBossFight, float bossSize) {
		ClearBattleObjects();
		for (int i = 0; i < battleData.assailants.Count; i++) {
			CreateBattleOrganism(battleData.assailants[i], i, true, false, 1);
		}
		for (int i = 0; i < battleData.defenders.Count; i++) {
			//Boss战时第一个防守者为Boss
			bool isBoss = isBossFight && i == 0;
			CreateBattleOrganism(battleData.defenders[i], i, false, isBoss, isBoss ? bossSize : 1);
		}
	}
	
	/// <summary>
	/// 重新播放时重置战斗场景
	/// </summary>
	public void ResetBattleWindow(BattleType battleType, BattleFightReport battleData, bool isBossFight, float bossSize) {
		InitBattleWindow(battleType, battleData, isBossFight, bossSize);
	}
	
	/// <summary>
	/// 播放开始战斗动画, 结束后回调
	/// </summary>
	public void PlayBattleStartAnimation(Action OnStartBattleAnimationOver) {
		StartAnimation.SetActive(true);
		UnityUtilty.WaitToPlay(StartAnimationTime, delegate {
			StartAnimation.SetActive(false);
			if (OnStartBattleAnimationOver != null) {
				OnStartBattleAnimationOver();
			}
		});
	}
	
	/// <summary>
	/// 在生物头上创建伤害飘字
	/// </summary>
	public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl OrgCtrl, string text, bool isFear) {
		GameObject hitTextObj = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitNumLabel");
		if (hitTextObj == null) {
			return null;
		}
		hitTextObj.transform.parent = BattleObjectRoot.transform;
		hitTextObj.transform.localScale = Vector3.one;
		hitTextObj.transform.localPosition = OrgCtrl.transform.localPosition + new Vector3(0, (OrgCtrl.colliderCenter.y + OrgCtrl.colliderSide.y / 2) * OrgCtrl.transform.localScale.y, -20);
		PVZ_hitTextCtrl hitText = hitTextObj.GetComponent<PVZ_hitTextCtrl>();
		hitText.ShowNum("-" + text, isFear ? 2 : 0);
		return hitText;
	}
	
	public override void buttonEventBase(string gameObjName) {
		base.buttonEventBase(gameObjName);
		switch (gameObjName) {
		case "SkipButton":
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().BattleManager.SkipBattle();
			break;
		}
	}
	
	/// <summary>
	/// 清除上一场战斗的对象
	/// </summary>
	private void ClearBattleObjects() {
		for (int i = BattleObjectRoot.transform.childCount - 1; i >= 0; i--) {
			Destroy(BattleObjectRoot.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// 创建一个参战生物并登记到战斗管理器
	/// </summary>
	private void CreateBattleOrganism(BattleOrgInfo battleOrg, int index, bool isAssailant, bool isBoss, float size) {
		GameObject model = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(battleOrg.pid, false);
		model.name = battleOrg.id.ToString();
		model.transform.parent = BattleObjectRoot.transform;
		//防守方面向左
		model.transform.localScale = new Vector3(isAssailant ? size : -size, size, 1);
		
		OrganismsInfo orgInfo = new OrganismsInfo(battleOrg);
		PVZ_organisms_ctrl orgCtrl = model.GetComponent<PVZ_organisms_ctrl>();
		orgCtrl.SetOrgInfo(orgInfo, BattleObjectRoot);
		orgCtrl.SetOrgBattlePosition(GetBattlePosition(index, isAssailant));
		orgCtrl.IsBossMonster = isBoss;
		orgCtrl.bloodbarCtrl = CreateBloodBar(orgCtrl, orgInfo);
		GameManager.GetInstance().BattleManager.CreateQualityEffect(model, orgInfo);
		
		if (isAssailant) {
			GameManager.GetInstance().BattleManager.AddAssailantsOrganismControl(orgCtrl);
		} else {
			GameManager.GetInstance().BattleManager.AddDefendersOrganismControl(orgCtrl);
		}
		
		if (isBoss && GameManager.GetInstance().BattleManager.battleTitle != null) {
			GameManager.GetInstance().BattleManager.battleTitle.SetBossBlood(orgInfo.HPValue, orgInfo.HpMaxValue);
		}
	}
	
	/// <summary>
	/// 在生物头上创建血条
	/// </summary>
	private BloodBarControl CreateBloodBar(PVZ_organisms_ctrl orgCtrl, OrganismsInfo orgInfo) {
		GameObject bar = Instantiate(BloodBarTemplate.gameObject) as GameObject;
		bar.SetActive(true);
		bar.transform.parent = orgCtrl.transform;
		bar.transform.localScale = Vector3.one;
		bar.transform.localPosition = new Vector3(0, orgCtrl.colliderCenter.y + orgCtrl.colliderSide.y / 2, -5);
		BloodBarControl bloodBar = bar.GetComponent<BloodBarControl>();
		bloodBar.HpBar.fillAmount = (float)(orgInfo.HPValue / orgInfo.HpMaxValue);
		return bloodBar;
	}
	
	/// <summary>
	/// 站位: 每列RowCount个, 进攻方在左, 防守方在右
	/// </summary>
	private Vector3 GetBattlePosition(int index, bool isAssailant) {
		int column = index / RowCount;
		int row = index % RowCount;
		float x = FirstPosition.x - column * PositionSpace.x;
		if (!isAssailant) {
			x = -x;
		}
		return new Vector3(x, FirstPosition.y - row * PositionSpace.y, FirstPosition.z - row * 10);
	}
}
