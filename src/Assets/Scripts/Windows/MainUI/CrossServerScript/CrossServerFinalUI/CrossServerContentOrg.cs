using UnityEngine;

/// <summary>
/// 跨服竞猜界面中参赛玩家的一个生物, 按住显示生物名称和品质
/// </summary>
public class CrossServerContentOrg : NGUI_buttonBase
{
    public UITexture Icon;
    public UISprite Quality;

    private CrossServerPlayerOrganisms orgInfo;

    public void InitUI(CrossServerPlayerOrganisms org)
    {
        orgInfo = org;
        Icon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.oid);
        Quality.spriteName = "quality_" + org.qid;
    }

    void OnPress(bool isPressed)
    {
        CrossServerGuessWindow guessWindow = fatherWindow as CrossServerGuessWindow;
        if (isPressed)
        {
            string orgName = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.oid).Name;
            string qualityName = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(orgInfo.qid).QualityName;
            guessWindow.ShowWindowOrgTips(orgName, qualityName, transform);
        }
        else
        {
            guessWindow.HideWindowOrgTips();
        }
    }
}
