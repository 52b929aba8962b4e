/*
 * Shows one of the player's own arena slots from a warehouse organism id: its quality name, level,
 * icon and quality colour. A non-positive id, or an id not found in the warehouse, shows the
 * locked image instead.
 */
using UnityEngine;

public class ArenaMyToopsButton : pvz_monobase {

    public UILabel QualityName;
    public UILabel Grade;
    public UITexture Icon;

    public void InitMyTroopsInfo(int orgId)
    {
        if (orgId > 0)
        {
            OrganismsInfo info = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(orgId);
            if (info != null)
            {
                QualityName.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(info.QualityId).QualityName;
                Grade.text = "LV." + info.Grade;
                Icon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(info.Pid);
                // GetComponentInChildren returns the first UISprite found on this object or below
                // it, and only that sprite is tinted.
                this.GetComponentInChildren<UISprite>().color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(info.QualityId);
            }
            else
            {
                LockButton();
            }
        }
        else
        {
            LockButton();
        }
    }
    /// <summary>
    /// Hides the level and quality labels and loads the lock texture. Nothing here turns the labels
    /// back on.
    /// </summary>
    private void LockButton()
    {
        Grade.gameObject.SetActive(false);
        QualityName.gameObject.SetActive(false);
        Icon.mainTexture = ResourceManager.LoadResource("PVZ/Texture/BackGround/ico_plantLock") as Texture;
    }
}
