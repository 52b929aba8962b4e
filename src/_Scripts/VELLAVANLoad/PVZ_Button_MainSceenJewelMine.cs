/*
 * Button type that adds nothing of its own to NGUI_buttonBase.
 */
using UnityEngine;

public class PVZ_Button_MainSceenJewelMine : NGUI_buttonBase {
	
}
