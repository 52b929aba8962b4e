/*
 * Window subclass that adds nothing to the NGUI window base.
 */
using UnityEngine;

public class BattleLeveUpWindow : NGUI_windowBase {
	public BattleLeveUpWindow() {
		
	}
}
