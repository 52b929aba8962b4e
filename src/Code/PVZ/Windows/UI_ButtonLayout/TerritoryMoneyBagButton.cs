/*
 * Runs a clickable income bag on the territory screen. ShowMoneyBag records which player's
 * territory the bag belongs to, scales the bag into view and starts the shine clip if nothing is
 * playing. A click asks the territory control to collect that player's reward. The callback reads
 * money and honor from the JSON reply, adds them to the local player's gold and honour, and calls
 * ShowIncome for each one. ShowIncome plays the income clip, switches animState and spawns a
 * floating number and an icon under the bag. Update watches that clip and, past 90% of its length,
 * hides the bag by scaling it to zero and resets animState.
 */
using System;
using SmoothMoves;
using UnityEngine;

public class TerritoryMoneyBag : NGUI_buttonBase
{
    /// <summary>
    /// getIncomeAnim and shineAnim are clip names; they are looked up both on this bone animation
    /// and on its Unity animation component in Update.
    /// </summary>
    public BoneAnimation animObj;
    public string getIncomeAnim;
    public string shineAnim;
    /// <summary>
    /// Update only acts while the state is PlayGetIncomeAnim, and only ShowIncome puts it there.
    /// </summary>
    public enum AnimState 
    {
        playShineAnim, 
        PlayGetIncomeAnim,
    }
    /// <summary>
    /// Sent with the reward request. Only ShowMoneyBag sets it, so a click before that sends the
    /// default 0.
    /// </summary>
    private int territoryPlayerId;
    public AnimState animState = AnimState.playShineAnim;
    public override void DoClickEvent()
    {
        TerritoryControl control = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
        control.RequestGetRewardFromTerritory(territoryPlayerId,
            (obj)=>
            {
                NetRequestNode netnode = obj as NetRequestNode;
                // Each reward key is optional. A missing key skips both its balance update and its
                // floating text.
                if (netnode.JsonData.ContainsKey("money"))
                {
                    int tmpIncomeGold=0;
                    // The amount may arrive as a JSON string or a number. Any other type leaves it
                    // at 0, which still adds nothing and shows "0" with no plus sign.
                    if (netnode.JsonData["money"].Type == JSONValueType.String)
                    {
                        tmpIncomeGold = UnityUtilty.ConvertData<int>(netnode.JsonData["money"].Str);
                    }
                    else if (netnode.JsonData["money"].Type == JSONValueType.Number)
                    {
                        tmpIncomeGold = (int)netnode.JsonData["money"].Number;
                    }
                    GameManager.GetInstance().PlayerManager.playerInfo.gold_count += tmpIncomeGold;//刷新用户金钱星钻数量

                    // 80 lifts the text and icon above the bag, 1.7 is how long they float, and
                    // "Gold" is the icon sprite name.
                    ShowIncome(tmpIncomeGold, 80, 1.7f, "Gold");
                }
                if (netnode.JsonData.ContainsKey("honor"))
                {
                    int tmpIncomeHonor = 0;
                    if (netnode.JsonData["honor"].Type == JSONValueType.String)
                    {
                        tmpIncomeHonor = UnityUtilty.ConvertData<int>(netnode.JsonData["honor"].Str);
                    }
                    else if (netnode.JsonData["honor"].Type == JSONValueType.Number)
                    {
                        tmpIncomeHonor = (int)netnode.JsonData["honor"].Number;
                    }
                    GameManager.GetInstance().PlayerManager.playerInfo.honour += tmpIncomeHonor;
                    // When both keys are present ShowIncome runs twice. That restarts the income
                    // clip and stacks two text-and-icon pairs at the same offset; only the sprite
                    // differs.
                    ShowIncome(tmpIncomeHonor, 80, 1.7f, "Honor1");
                }
            });
    }

    /// <summary>
    /// 显示获得的财富
    /// </summary>
    /// <param name="num">财富值</param>
    /// <param name="tmpPositionY_offset">钱袋子和“获取财富”字体的y方向偏移</param>
    /// <param name="duration">浮动字体持续时间</param>
    /// <param name="icoSpriteName">显示何种icoSpriteName</param>
    private void ShowIncome(int num,int tmpPositionY_offset,float duration,string icoSpriteName)
    {
        // The clip and animState change together so that Update can hide the bag near the end of
        // this clip.
        animObj.Play(getIncomeAnim);

        animState = AnimState.PlayGetIncomeAnim;
        
        GameObject FlowTextObj = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitNumLabel");// 载入NGUI飘字预制体
        PVZ_hitTextCtrl FlowTextCtrl =FlowTextObj.GetComponent<PVZ_hitTextCtrl>(); 
        FlowTextCtrl.duration = duration;// 设置浮动字体持续时间

        GameObject ImgHitFontObj = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitTerritoryGoldOrHonor"); 
        PVZ_hitTextCtrl ImgHitFontCtrl = ImgHitFontObj.GetComponent<PVZ_hitTextCtrl>();
        ImgHitFontCtrl.duration = duration;// 设置显示图片持续时间
        ImgHitFontCtrl.ico.spriteName = icoSpriteName;

        string prefixStr = string.Empty;
        // Only positive amounts get "+". Negatives already carry "-" from ToString, and 0 shows
        // bare.
        if (num > 0)
        {
            prefixStr = "+";
        }
        FlowTextCtrl.ShowNum(prefixStr + num
                             .ToString(), 1); // 设定飘字显示的数字
        FlowTextObj.transform.parent = transform;
        FlowTextCtrl.label.pivot = UIWidget.Pivot.Left;
        // The position is built from the bag's own localPosition although the text becomes its
        // child. The result is the parent's local x, its y plus the offset, and its z minus 10.
        FlowTextObj.transform.localPosition = new Vector3(FlowTextObj.transform.parent.localPosition.x, FlowTextObj.transform.parent.localPosition.y+tmpPositionY_offset,
            FlowTextObj.transform.parent.localPosition.z - 10f);
        FlowTextObj.transform.localScale = new Vector3(0.45f,0.45f,1);

        ImgHitFontObj.transform.parent = transform;
        // The icon sits 6 units left of the text. Its z comes from the text's parent, which is
        // this same transform.
        ImgHitFontObj.transform.localPosition = new Vector3(ImgHitFontObj.transform.parent.localPosition.x-6, ImgHitFontObj.transform.parent.localPosition.y+tmpPositionY_offset,
            FlowTextObj.transform.parent.localPosition.z-10f);
        ImgHitFontObj.transform.localScale = new Vector3(0.45f, 0.45f, 1);
    }

    void Update()
    {
        // The bag hides at 90% of the clip rather than at its end. For example, with a 2 s clip it
        // hides once the time passes 1.8 s.
        if(animState == AnimState.PlayGetIncomeAnim && animObj.animation[getIncomeAnim].time > 0.9f*animObj.animation.GetClip(getIncomeAnim).length)
        {
            HideMoneyBag();
            // Returning to playShineAnim stops Update from checking the clip again.
            animState = AnimState.playShineAnim;
        }
    }
    public void HideMoneyBag()
    {
        if (animObj.IsPlaying(getIncomeAnim))
        {
            animObj.Stop(getIncomeAnim);
        }

        // Zero scale hides the bag but keeps it active, so ShowMoneyBag can bring it back just by
        // rescaling.
        transform.localScale = UnityUtilty.GetVector3Zero();
    }

    public void ShowMoneyBag(int territoryPlayerId)
    {
        Debug.LogError("ShowMoneyBag------------------------"+territoryPlayerId);
        this.territoryPlayerId = territoryPlayerId;
        // This is skipped while the income clip plays, so the bag is not popped back during a
        // collection. The shine starts only when no clip is playing at all.
        if (!animObj.IsPlaying(getIncomeAnim))
        {
            transform.localScale = new Vector3(0.45f, 0.45f, 1);
            if (!animObj.isPlaying)
            {
                animObj.Play(shineAnim);
            }
        }

    }
}
