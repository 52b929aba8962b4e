using UnityEngine;

/// <summary>
/// 跨服战决赛结果: 双方玩家信息和胜负
/// </summary>
public class CrossServerBattlePlayerWin : pvz_monobase {
	//进攻方
	public UISprite AssailantFace;
	public UILabel AssailantName;
	public UILabel AssailantServer;
	public UILabel AssailantLevel;
	public UISprite AssailantVip;
	public GameObject AssailantWin;
	
	//防守方
	public UISprite DefenderFace;
	public UILabel DefenderName;
	public UILabel DefenderServer;
	public UILabel DefenderLevel;
	public UISprite DefenderVip;
	public GameObject DefenderWin;
	
	public void InitCrossServerBattlePlayerInfo(finalFightLog fightLog) {
		SetPlayerInfo(fightLog.assailant, AssailantFace, AssailantName, AssailantServer, AssailantLevel, AssailantVip);
		SetPlayerInfo(fightLog.defender, DefenderFace, DefenderName, DefenderServer, DefenderLevel, DefenderVip);
		bool assailantWin = fightLog.fightLog.is_winning == 1;
		AssailantWin.SetActive(assailantWin);
		DefenderWin.SetActive(!assailantWin);
	}
	
	private void SetPlayerInfo(CrossServerFinalGuessPlayerInfoData player, UISprite face, UILabel name, UILabel server, UILabel level, UISprite vip) {
		if (player.fid.Contains("http")) {
			int pos = player.fid.LastIndexOf("/");
			face.spriteName = player.fid.Substring(pos + 1).Replace(".jpg", string.Empty);
		} else {
			face.spriteName = player.fid;
		}
		name.text = player.nickname;
		server.text = player.server_name;
		level.text = "LV." + player.grade;
		vip.gameObject.SetActive(!player.VipIsTimeOut());
		vip.spriteName = player.vip_grade.ToString();
	}
}
