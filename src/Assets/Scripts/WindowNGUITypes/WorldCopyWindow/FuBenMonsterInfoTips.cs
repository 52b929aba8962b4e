/*
 * Opens the plant tips window, filled from the assigned monster info, when clicked. The window is
 * placed under the button's parent at the button's local position and unit scale.
 */
using UnityEngine;

public class FuBenMonsterInfoTips : NGUI_buttonBase
{
    public MonsterBaseInfo monsterinfo;

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_window_tipsOfPlants");
        obj.GetComponent<PVZ_window_tipsOfPlants>().initPanl(monsterinfo);
          obj.transform.parent = this.gameObject.transform.parent;
        obj.transform.localPosition = this.gameObject.transform.localPosition;
        obj.transform.localScale = new Vector3(1, 1, 1);
    }
}
