/*
 * Lists arena battle report entries. One copy of a template row is made per log, placed under a
 * UIGrid and filled by ArenaBattleReportButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleReportWindow : NGUI_windowBase 
{
	public UIGrid BattleReportRoot;
	public GameObject BattleReportTemplate;
	public void InitArenaBattleReportWindow(List<ArenaBattleReportLog> logs)
	{
		// A null list adds nothing. Rows are never cleared here, so a second call appends to those
		// already shown.
		if (logs == null)
        {
            return;
        }
        AddBattleLogs(logs);
	}
    private void AddBattleLogs(List<ArenaBattleReportLog> logs)
    {
        foreach (ArenaBattleReportLog log in logs)
        {
            // Each copy is re-parented and its local position and scale are reset before it is
            // activated and filled. If Instantiate gives no GameObject, that log is skipped.
            GameObject newItemButton = GameObject.Instantiate(BattleReportTemplate) as GameObject;
            if (newItemButton != null)
            {
                newItemButton.transform.parent = BattleReportRoot.transform;
                newItemButton.transform.localPosition = Vector3.zero;
                newItemButton.transform.localScale = Vector3.one;
                newItemButton.SetActive(true);
                ArenaBattleReportButton arenaButton = newItemButton.GetComponent<ArenaBattleReportButton>();
                arenaButton.InitArenaButton(log);
            }
        }
        // repositionNow asks the grid to lay out all the new rows at once, after the loop.
        BattleReportRoot.repositionNow = true;
    }
	/// <summary>
	/// After the base setup, the window's BoxCollider is stretched to the full screen width and
	/// height.
	/// </summary>
	protected override void begin()
	{
		base.begin();
		(base.collider as BoxCollider).size = new Vector3((float)Screen.width, (float)Screen.height, 0f);
	}
	
    /// <summary>
    /// Only "CloseBtn" is handled here: it plays the click sound and hides the window.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "CloseBtn":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow(true);
                break;
        }
    }
}
