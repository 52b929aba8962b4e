/*
 * Shows a cross-server preliminary points ranking with two tabs. The current list fills the left
 * grid when the window is opened. The previous list is fetched through the parent
 * CrossServerPreliminaryWindow the first time the second tab is chosen, then kept in
 * integralTopJsonRight, so later tab switches only toggle the groups and the tab styling. Each
 * rank row is a clone of PreliminaryRankButtonTemplate placed in a UIGrid.
 */
using UnityEngine;

public class CrossServerPreliminaryInternalRankWindow : NGUI_windowBase {

	private CrossServerPreliminaryInternalRankData integralTopJsonLeft;
	/// <summary>
	/// Stays null until the first successful fetch for the second tab; while it is null, Checkbox_2
	/// sends a request instead of just switching views.
	/// </summary>
	private CrossServerPreliminaryInternalRankData integralTopJsonRight;

	public UISprite TodayRank;
	public UISprite YesterdayRank;

	public UILabel TodayRankLabel;
	public UILabel YesterdayRankLabel;

	public UIGrid contentLeftGroup;
	public UIGrid contentRightGroup;

	public GameObject leftGroup;
	public GameObject rightGroup;

	public GameObject PreliminaryRankButtonTemplate;

	public UILabel labelRank;

    public void InitInternalRankWindow(CrossServerPreliminaryInternalRankData rankData)
	{
		SetWindowCollider ();

        if (rankData != null) labelRank.text = rankData.my_rank.ToString();
		// Both grids are cleared before the null check, so a null rankData leaves the window with
		// empty lists.
		foreach (Transform child in contentLeftGroup.transform) {
			Destroy(child.gameObject);
		}

		foreach (Transform child in contentRightGroup.transform) {
			Destroy(child.gameObject);
		}

		integralTopJsonLeft = rankData;

		if (integralTopJsonLeft == null) {
			return;
		}

		leftGroup.SetActive (true);
		rightGroup.SetActive (false);

		showUI (integralTopJsonLeft, contentLeftGroup);
 	}

	private void showUI(CrossServerPreliminaryInternalRankData rankData, UIGrid grid)
	{
		for (int i = 0; i < rankData.top.Count; i++) {
			GameObject obj  = Instantiate(PreliminaryRankButtonTemplate) as GameObject;
			obj.SetActive(true);
			obj.transform.parent = grid.transform;
			obj.transform.localScale= Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			// Each row's drag target is the UIDraggablePanel two parents above the grid, so rows
			// scroll with that panel; the hierarchy must keep the panel at that depth.
			obj.GetComponent<UIDragPanelContents>().draggablePanel = grid.transform.parent.parent.GetComponent<UIDraggablePanel>();
			obj.GetComponent<CrossServerPreliminaryInternalRankButton>().InitPreliminaryRankButton(rankData.top[i]);
		}
		
		// Rows are all added at the local origin, so the grid must lay them out again.
		grid.repositionNow = true;
	}

	public override void ButtonEventBase (GameObject button)
	{
		base.ButtonEventBase (button);

		switch (button.name) {
		case "closeButton":
			HideWindow(true);
			break;
		case "Checkbox_1":
			leftGroup.SetActive(true);
			rightGroup.SetActive(false);
			YesterdayRank.spriteName = "TagBtn1";
			TodayRank.spriteName = "SelectedTagBtn1";
			TodayRankLabel.color = new Color(1.0f,1.0f,0.0f);
			YesterdayRankLabel.color = new Color(110f/255f,130f/255f,115f/255f);
			break;
		case "Checkbox_2":

			// Cached data only needs the view switch, so no request is sent again.
			if(integralTopJsonRight != null)
			{
				leftGroup.SetActive(false);
				rightGroup.SetActive(true);
				TodayRank.spriteName = "TagBtn1";
				YesterdayRank.spriteName = "SelectedTagBtn1";
				TodayRankLabel.color = new Color(110f/255f,130f/255f,115f/255f);
				YesterdayRankLabel.color = new Color(1.0f,1.0f,0.0f);
				return;
			}

			CrossServerPreliminaryWindow preliminaryWindow = (fatherWindow as CrossServerPreliminaryWindow);
			// Asks for the non-current list (isCurrent false); if the reply is null, the tab and
			// views stay as they were.
			preliminaryWindow.RequestPreLiminiaryIntegralRank(false, delegate(CrossServerPreliminaryInternalRankData rankData) {
				integralTopJsonRight = rankData;
				if(integralTopJsonRight != null)
				{
					leftGroup.SetActive(false);
					rightGroup.SetActive(true);
					TodayRank.spriteName = "TagBtn1";
					YesterdayRank.spriteName = "SelectedTagBtn1";
					TodayRankLabel.color = new Color(110f/255f,130f/255f,115f/255f);
					YesterdayRankLabel.color = new Color(1.0f,1.0f,0.0f);
					showUI(integralTopJsonRight, contentRightGroup);
				}
			});

			break;
		default:
			break;
		}
	}
}
