/*
 * Fills one opponent row in the arena list and wires its challenge button to
 * ArenaControl.RequestChallengeInArena for that opponent.
 */
using UnityEngine;

public class ArenaOpponentButton : pvz_monobase {

    public UISprite Icon;
    public UILabel Rank;
    public UILabel Grade;
    public UILabel Name;
    public ArtBigNumController Fight;
    public UILabel WinTimes;
    public UILabel WinRate;
    public UILabel Vip;
    public UIButton ChallengeButton;

    private ArenaOpponentData opponentData;

    public ArenaOpponentData GetArenaOpponentInfo()
    {
        return opponentData;
    }

    public void InitArenaOpponentButton(ArenaOpponentData opponentData)
    {
        this.opponentData = opponentData;
        Rank.text = opponentData.rank.ToString();
        Grade.text = opponentData.grade.ToString();
        Icon.spriteName = opponentData.face.ToString();
        // An expired VIP hides the label's parent object, not just its text.
        if (opponentData.VipIsTimeOut())
        {
            Vip.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Vip.text = "VIP" + opponentData.vip_grade.ToString();
        }
        // Each organism's fighting string is converted to decimal and added up. For example,
        // "1200" and "850" show as 2050. With no organism list, 0 is shown.
        decimal sumFight = 0;
        if (opponentData.organism != null)
        {
            foreach (ArenaOransimData orgInfo in opponentData.organism)
            {
                sumFight += UnityUtilty.ConvertData<decimal>(orgInfo.fighting);
            }
        }
        Fight.ShowBigNumber(sumFight.ToString());
        Name.text = opponentData.nickname;
        WinRate.text = opponentData.winRate + "%";
		WinTimes.text = opponentData.attention.ToString();
        // Assigning onClick replaces any earlier handler, so initialising the same button again
        // does not stack challenges. The closure uses the opponent passed to this call.
        UIEventListener.Get(ChallengeButton.gameObject).onClick = delegate(GameObject obj)
                                                                 {
                                                                     GameManager.GetInstance().AudioManager.AddSound("button_normal");
                                                                     ArenaControl arenaCtrl = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
                                                                     arenaCtrl.RequestChallengeInArena(opponentData);
                                                                 };
    }
}
