/*
 * Fills one slot of an opponent's troop list: the quality name and level text, the icon looked up
 * by orid, and a background tinted by quality. A null entry hides both texts and shows a lock icon
 * instead.
 */
using UnityEngine;
//显示对手兽群的单个按钮。
public class OpponentPlantButton : pvz_monobase {

    public UILabel QualityName;//品质名称。
    public UILabel Grade;//等级。
    public UITexture Icon;//图标。
    public UISprite Bg;//背景。

    public void InitMyTroopsInfo(ArenaOransimData orgInfo)
    {
        if (orgInfo!=null)
        {
            QualityName.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(orgInfo.quality).QualityName;
            Grade.text = "LV." + orgInfo.grade;
            Icon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgInfo.orid);
            Bg.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(orgInfo.quality);
        }
        else
        {
           LockButton();
        }
    }

    private void LockButton()
    {
        Grade.gameObject.SetActive(false);
        QualityName.gameObject.SetActive(false);
        // The lock texture is loaded by path through ResourceManager each time a slot is locked.
        Icon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_plantLock") as Texture;
    }
}
