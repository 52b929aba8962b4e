/*
 * Button for a strength panel that holds an OrganismsInfo and a MyToolInfo reference, both
 * starting null.
 */
using UnityEngine;
public class StrenthPanelCommmonBtn : NGUI_buttonBase
{
    public OrganismsInfo orgInfo = null;
    public MyToolInfo toolInfo = null;
}
