/*
 * Picks the tip label text from the language table by organism grid count: a GridNum of 1 shows
 * @NewWarehouse01, and any other value shows @NewWarehouse02.
 */
using UnityEngine;

public class GridTips : NGUI_windowBase {
			public UILabel label;
			public void InitPanel(OrganismsInfo org){

                if (org.GetOrganismBaseInfo().GridNum == 1)
                {
                    label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse01");
                }
                else
                {
                    label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse02");

                }
            }

}
