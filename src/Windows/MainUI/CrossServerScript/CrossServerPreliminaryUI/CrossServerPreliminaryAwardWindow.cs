/*
 * Window showing the preliminary-round rank rewards and a claim button. InitPreliminaryAwardWindow
 * writes the previous-rank text, picks a button icon from award_status, and fills one rank range
 * and amount per reward tier. ButtonGet asks the parent CrossServerPreliminaryWindow to claim only
 * when the status equals AwardStatusRangeCanGet. On success it switches the icon to the sprite
 * also used for status 2.
 */
using UnityEngine;

public class CrossServerPreliminaryAwardWindow : NGUI_windowBase
{

    private CrossServerPreliminaryIntegralRewardData preliminaryRewardData;
    public NGUI_buttonBase buttonGet;
    public UISprite buttonIco;


    public UILabel LabelDesc1;
    public UILabel[] labelRank = new UILabel[3];
    public UILabel[] labelAmount = new UILabel[3];



    protected override void begin()
    {
        base.begin();
    }

    public void InitPreliminaryAwardWindow(CrossServerPreliminaryIntegralRewardData preliminaryRewardData)
    {
        this.preliminaryRewardData = preliminaryRewardData;

        if (preliminaryRewardData == null)
        {
            return;
        }

        // A positive old_rank is inserted in red into @QualifyingAward01. Zero or a negative value
        // inserts the text of @QualifyingAward03 instead.
        if (preliminaryRewardData.old_rank > 0)
        {
            LabelDesc1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward01", "[ff0000]" + preliminaryRewardData.old_rank + "[-]");
        }
        else
        {
            string tempStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward03");
            LabelDesc1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward01", tempStr);
        
        }



        // award_status values other than 0, 1 and 2 keep the current icon.
        switch (preliminaryRewardData.award_status)
        {
            case 0:
                buttonIco.spriteName = "duihuan1";
                break;
            case 1:
                buttonIco.spriteName = "duihuan0";
                break;
            case 2:
                buttonIco.spriteName = "duihuan2";
                break;
        }

        // Tier i fills labelRank[i] and labelAmount[i], so both arrays need at least as many
        // entries as there are tiers. For example, min 1, max 10 and amount 5 go into
        // @QualifyingAward02 and X5.
        for (int i = 0; i < preliminaryRewardData.reward.Count; i++)
        {
            int minRank = preliminaryRewardData.reward[i].min_rank;
            int maxRank = preliminaryRewardData.reward[i].max_rank;
            labelRank[i].text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@QualifyingAward02", minRank.ToString(), maxRank.ToString());
            labelAmount[i].text = "X" + preliminaryRewardData.reward[i].tool.amount;
        }


    }


    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonClose")
        {
            HideWindow(true);
        }

        if (gameObjName == "gameObjName")
        {
            hideWindow();
        }





        if (gameObjName == "ButtonGet")
        {
            if (preliminaryRewardData.award_status == (int)CrossServerFinalAwardEnum.AwardStatusRangeCanGet)
            {
                (fatherWindow as CrossServerPreliminaryWindow).RequestPreliminaryAward(
                    () =>
                    {
                        buttonIco.spriteName = "duihuan2";
                    });
            }
        }
    }






}
