/*
 * Builds the VIP rules table. For each VIP entry in GardenWindowControl, it clones the row
 * template under the grid root, names the row after the garden level and fills it. It then has the
 * UIGrid lay the rows out.
 */
using UnityEngine;
public class GardenVipRulesWindow : NGUI_windowBase {

    public GardenVipRuleRowItem GardenVipRuleItemTemplate;
    public Transform VipRuleItemRoot;
    public void InitVipRulesWindow()
    {
		GardenWindowControl gardenControl=(GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>()) as GardenWindowControl;
        if (gardenControl.GetAllGardenVipInfo() != null)
        {
            foreach (GardenVipInfo vipInfo in gardenControl.GetAllGardenVipInfo().Values)
            {
                GameObject itemGo = Instantiate(GardenVipRuleItemTemplate.gameObject) as GameObject;
                // Each clone is activated and placed at the root origin with unit scale; the grid
                // sets the final positions.
                itemGo.SetActive(true);
                itemGo.transform.parent = VipRuleItemRoot;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;
                itemGo.name = vipInfo.GardenLevel.ToString();
                itemGo.GetComponent<GardenVipRuleRowItem>().InitGardenVipRuleItem(gardenControl,vipInfo);
            }
            VipRuleItemRoot.GetComponent<UIGrid>().repositionNow = true;
        }
    }


	public override void buttonEventBase (string gameObjName)
	{
        base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
		    case "ButtonClose":
            HideWindow(true);
			break;
		}
	}
}
