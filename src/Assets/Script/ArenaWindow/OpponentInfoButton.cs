/*
 * On click, fetches the opponent data from the sibling ArenaOpponentButton and opens the parent
 * ArenaWindow's opponent panel with it; null data does nothing.
 */
using UnityEngine;

public class OpponentInfoButton : NGUI_buttonBase {
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        ArenaOpponentData info = GetComponent<ArenaOpponentButton>().GetArenaOpponentInfo();
        if (info != null)
        {
            (fatherWindow as ArenaWindow).OpponentInfoWin.InitOpponentInfoWindow(info);
        }
    }
}
