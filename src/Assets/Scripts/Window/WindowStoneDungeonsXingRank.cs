using System.Collections.Generic;
using UnityEngine;

public class WindowStoneDungeonsXingRank : NGUI_windowBase
{
    public ButtonStoneDungeonsXingRankItem StarClassRankItemTemplate;

    public UITable RankItemRoot;

    public UILabel MyStarLevel;

    public UISlicedSprite AreaSprite;

    public void InitStoneDungeonStarRankWin(StoneDungeonsXingRank starRankData)
    {
        SetWindowCollider();
        if (null != starRankData && null != starRankData.ranks)
        {
            AreaSprite.spriteName = starRankData.chap_id;
            MyStarLevel.text = starRankData.has_star;
            foreach (StoneDungeonsXingRankItem rankInfo in starRankData.ranks)
            {
                AddRankItem(rankInfo);
            }
            RankItemRoot.repositionNow = true;
        }
    }

    public void AddRankItem(StoneDungeonsXingRankItem rankInfo)
    {
        GameObject ret = Instantiate(StarClassRankItemTemplate.gameObject) as GameObject;
        ret.SetActive(true);
        ret.transform.parent = RankItemRoot.transform;
        ret.transform.localScale = Vector3.one;
        ButtonStoneDungeonsXingRankItem rankItemWin = ret.GetComponent<ButtonStoneDungeonsXingRankItem>();
        rankItemWin.InitUI(rankInfo);
    }
   
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "ButtonClose")
        {
            HideWindow();
        }

    }
}

#if false // StoneDungeonsXingRank和StoneDungeonsXingRankItem在Data/Dungeons/StoneDungeonsXingRank.cs中定义(调用方使用的版本),此处重复定义不参与编译
public class StoneDungeonsXingRank : NetExcepitonData
{
    public string chap_id;
    public string has_star;
    public List<StoneDungeonsXingRankItem> ranks;
}

public class StoneDungeonsXingRankItem : NetExcepitonData
{
    public int nid;
    public string owner;
    public int lv;
    public int star;
    public int rank;
}
#endif
