/*
 * Popup that shows one arena opponent: face, VIP level, level and name, rank, win rate, each
 * troop, and the troops' summed fighting value. InitOpponentInfoWindow activates the popup, fills
 * it in and scales it up from 0.2. A full-screen collider catches any click, which shrinks the
 * popup to 0.05 and then deactivates it in OnFinishScale.
 */
using UnityEngine;

public class OpponetInfoWindow : pvz_monobase {
    public UISprite OpponentIcon;//敌人的图标。

    public UILabel VipGrade;//敌人的VIP等级。
    public UILabel LevelAndName;//敌人的等级和名字。
    public UILabel Rank;//敌人的排名。
    public UILabel WinRate;//敌人的胜率。

    public ArtBigNumController FightValue;//敌人兽群的战斗力。
    public OpponentPlantButton PlantTemplate;//显示兽群的模板。
    public UIGrid PlantRoot;//兽群根结点。

    private void SetWindowCollider()
    {
        // Covers the whole screen, so a click anywhere, including outside the panel, closes the
        // popup.
        BoxCollider boxCollider = collider as BoxCollider;
        if (boxCollider != null)
        {
            boxCollider.size = new Vector2(Screen.width, Screen.height);
        }
        else
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
            boxCollider.size = new Vector2(Screen.width, Screen.height);
        }

        // Assigned rather than added, so calling this on every open keeps a single handler.
        UIEventListener.Get(gameObject).onClick = delegate(GameObject go)
        {

            HideTips();

        };
    }


    private void ShowTips()
    {
        transform.localScale = Vector3.one * 0.2f;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5F));
    }

    private void HideTips()
    {
        // iTween finds OnFinishScale by name, so renaming that method breaks closing.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "time", 0.3F, "oncomplete", "OnFinishScale"));
    }

    void OnFinishScale()
    {
        gameObject.SetActive(false);
    }



    #region Public方法。
    /// <summary>
    /// 初始化敌人信息窗口。
    /// </summary>
    /// <param name="arenaOpponentData"></param>
    public void InitOpponentInfoWindow(ArenaOpponentData arenaOpponentData)
    {
        // Activated first so that the collider, the listener and the scale tween act on a live
        // object.
        gameObject.SetActive(true);
        SetWindowCollider();

        OpponentIcon.spriteName = arenaOpponentData.face.ToString();
        // The VIP badge's parent is shown only while the VIP has not timed out.
        if (!arenaOpponentData.VipIsTimeOut())
        {
            VipGrade.transform.parent.gameObject.SetActive(true);
            VipGrade.text ="VIP"+ arenaOpponentData.vip_grade;
        }
        else
        {
            VipGrade.transform.parent.gameObject.SetActive(false);
        }
        LevelAndName.text = "Lv." + arenaOpponentData.grade+"    " + arenaOpponentData.nickname;
        Rank.text = arenaOpponentData.rank.ToString();
        WinRate.text = arenaOpponentData.winRate.ToString()+"%";

        //添加兽群信息。
        ClearOrgs();
        decimal sumFighting = 0m;
        foreach (ArenaOransimData orgInfo in arenaOpponentData.organism)//arenaOppont对象有兽群ID
        {
            AddOrg(orgInfo);
            // Each troop's fighting value is converted to decimal and summed; for 1200 and 800 the
            // total shown is 2000.
            sumFighting = sumFighting + UnityUtilty.ConvertData<decimal>( orgInfo.fighting);
        }
        FightValue.ShowBigNumber(sumFighting.ToString());//Fighting的值

        ShowTips();
    }
   
    #endregion

    #region 私有方法。
    private void ClearOrgs()
    {
        // Old slots are cleared on every open so a new opponent does not keep the last list. The
        // loop counts down and detaches each slot before Destroy, so the grid repositions only the
        // new slots.
        for (int i = PlantRoot.transform.childCount - 1; i >= 0;i--)
        {
            Transform go = PlantRoot.transform.GetChild(i);
            go.transform.parent = null;
            Destroy(go.gameObject);
        }
    }

    private void AddOrg(ArenaOransimData orgInfo)
    {
        if (PlantTemplate!=null)
        {
            GameObject go = Instantiate(PlantTemplate.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.parent = PlantRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            OpponentPlantButton opponentPlantButton = go.GetComponent<OpponentPlantButton>();
            opponentPlantButton.InitMyTroopsInfo(orgInfo);//创建兽群物体。
        }
        // Runs even when PlantTemplate is null.
        PlantRoot.repositionNow = true;
    }

    #endregion
}
