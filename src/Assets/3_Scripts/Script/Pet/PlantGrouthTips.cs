/*
 * Tip window that writes an organism's growth range into one label.
 */
using UnityEngine;

public class PlantGrouthTips : NGUI_windowBase 
{

    public UILabel label;

    public void InitPanel(OrganismsInfo org)
    {
        label.text = org.GetOrganismBaseInfo().GrowRange;
    }

}
