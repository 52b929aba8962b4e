/*
 * Draws one arena battle report entry: the rank-change indicator, the win or defeat sprite, and a
 * localised sentence with the other player's name.
 */
using UnityEngine;

public class ArenaBattleReportButton : pvz_monobase
{
	public UISprite BattleResultSprite;
    public GameObject NotChangeLabel;
    public UISprite BattleResultArowSprite;
	public UILabel BattleReportLabel;
	public UILabel ChangeValue;
	
	public void InitArenaButton(ArenaBattleReportLog log)
	{
        // A rank change of 0 shows the "no change" object instead of the arrow and number. That
        // object's local position is adjusted on Y through UnityUtilty.ChangeVector3 with 3f.
        if (log.rank == 0)
        {
            BattleResultArowSprite.gameObject.SetActive(false);
            NotChangeLabel.SetActive(true);
            Vector3 ChangeLable_LocalPosition = NotChangeLabel.transform.localPosition;
            ChangeLable_LocalPosition = UnityUtilty.ChangeVector3(ChangeLable_LocalPosition, VectorPart.Y, 3f);
            NotChangeLabel.transform.localPosition = ChangeLable_LocalPosition;
            ChangeValue.gameObject.SetActive(false);
        }
        else
        {
            BattleResultArowSprite.gameObject.SetActive(true);
            NotChangeLabel.SetActive(false);
            ChangeValue.gameObject.SetActive(true);
            ChangeValue.text = log.rank.ToString();
            // The arrow direction depends only on the result, end: 0 gives GoDown and any other
            // value gives Rise. The sign of rank plays no part.
            if (log.end == 0)
            {
                BattleResultArowSprite.spriteName = "GoDown";
            }
            else
            {
                BattleResultArowSprite.spriteName = "Rise";
            }
        }
        // The text key depends on end (0 is a defeat, anything else a win) and on isAttack. Only
        // the value 1 selects the plain key; any other value selects the SneakAttack key.
        if (log.end == 0)
        {
            BattleResultSprite.spriteName = "Defeat";
            if (log.isAttack == 1)
            {
                BattleReportLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_battleReportDefeat", log.name, null, null, null, null);
            }
            else
            {
                BattleReportLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_battleReportSneakAttackDefeat", log.name, null, null, null, null);
            }
        }
        else
        {
            BattleResultSprite.spriteName = "Winning";
            if (log.isAttack == 1)
            {
                BattleReportLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_battleReportWin", log.name, null, null, null, null);
            }
            else 
            {
                BattleReportLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Arena_battleReportSneakAttackWin", log.name, null, null, null, null);
            }
        }
	}
}
