/*
 * Declares an empty tips window type that adds nothing to NGUI_WindowTipsBase.
 */
using UnityEngine;

public class PVZ_activity_showTips : NGUI_WindowTipsBase
{

}
