/*
 * Shows one recommended player's face, name and level. On click it asks the parent
 * RecommendTerritoryWindow to switch to that player's territory, then hides that window.
 */
using UnityEngine;

public class RecemondOccupyPlayerButton : NGUI_buttonBase
{
    public UISprite PlayerIcon;
    public UILabel PlayerName;
    public UILabel PlayerLevel;

    RecommendTerritoryPlayerInfo recommendPlayerInfo;

    public void InitButton(RecommendTerritoryPlayerInfo playerInfo)
    {
        // A null entry hides the button, so unused slots disappear.
        if (playerInfo == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.gameObject.SetActive(true);
        recommendPlayerInfo = playerInfo;

        PlayerIcon.spriteName = recommendPlayerInfo.face.ToString();
        PlayerName.text = playerInfo.nickname;
        PlayerLevel.text = playerInfo.grade.ToString();
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        // fatherWindow must be a RecommendTerritoryWindow; the casts give null otherwise.
        Debug.LogError("changeplayerterritory " + recommendPlayerInfo.user_id);
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        (fatherWindow as RecommendTerritoryWindow).ChangePlayerTerritory(recommendPlayerInfo.user_id);

        (fatherWindow as RecommendTerritoryWindow).HideWindow(true);
    }
}
