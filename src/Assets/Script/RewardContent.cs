/*
 * Fills one reward slot in the reward window's paged list. The page's child at buttonIndex gets
 * the entry at RewardList[index]: a tool shows its icon, name and amount, and an organism shows
 * its icon, name and a count of 1.
 */
using UnityEngine;

public class RewardContent : NGUI_contentBase1 {

   public override void CreateButton(int index, GameObject page, int buttonIndex)
	{
        RewardWindow awardWindow = fatherWindow as RewardWindow;
      
        // A null entry is logged and the slot is left as it was.
        if(awardWindow.RewardList[index]==null)//数据对象为空  index指向的元素不存在
        {
           Debug.LogError("index::"+index+"  is null..");
           return ;
        }

  
        GameObject bt = page.transform.GetChild(buttonIndex).gameObject;
        UITexture icon = bt.GetComponentInChildren<UITexture>();//图标贴图。

        UILabel num=null;//数量。
        UILabel name=null;//名字label。
        // Labels are found by name, "Num" for the count and "name" for the title; any other label
        // is ignored.
        foreach (UILabel lb in bt.GetComponentsInChildren<UILabel>())
        {
            if (lb.name == "Num")//数量label
            {
                num = lb;
            }
            else if (lb.name == "name")//兽群名字label.
            {
                name = lb;
            }
        }
        // Hidden first so that an organism with missing base info shows no count; each branch
        // turns it back on.
        num.gameObject.SetActive(false);

        if (awardWindow.RewardList[index] is RewardToolInfo)//道具。
        {
            num.gameObject.SetActive(true);
            RewardToolInfo tool = awardWindow.RewardList[index] as RewardToolInfo;
            icon.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(tool.id);//设置道具图标。
            name.text = GameManager.GetInstance().ToolManager.GetToolInfoByID(tool.id).ToolName;//设置道具名字。

            num.text = tool.amount.ToString();//道具数量。
        }
        else if (awardWindow.RewardList[index] is RewardOrginfo)//兽群信息。
        {
            Debug.LogError(index + "   is RewardOrginfo");
            RewardOrginfo org=awardWindow.RewardList[index] as RewardOrginfo;
            OrganismsBaseInfo baseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(org.oid);//根据兽群id去配置中读取信息。
            // An organism ID without base info returns here, leaving the slot's icon and name from
            // its earlier use.
            if (baseInfo == null)
            {

                return;
            }
            else
            {
                num.gameObject.SetActive(true);
                num.text = "1";
                icon.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(org.oid);//图标。
                // Organism icons get a fixed scale of 70 by 90, while tool icons keep the
                // template's scale.
                icon.transform.localScale = new Vector2(70, 90);
                name.text = baseInfo.Name;//兽群名字。
            }

            
        }
    }
}
