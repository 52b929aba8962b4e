/*
 * Control that opens SystemSetWindow by its window name and names itself by its own type name.
 */
using UnityEngine;

public class SystemSetWindowControl : ControlBase {
	public override string GetControlName() {
		return typeof(SystemSetWindowControl).ToString();
	}
    /// <summary>
    /// 打开窗口
    /// </summary>
    public void OpenSystemSetWindow() {
        GameManager.GetInstance().NGUIManager.OpenWindow<SystemSetWindow>("SystemSetWindow").InitSystemSetWindow();
	}
}
