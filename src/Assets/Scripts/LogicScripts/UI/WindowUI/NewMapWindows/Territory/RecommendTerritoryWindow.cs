/*
 * Fills a popup that lists recommended players' territories. InitRecommendTerritoryWindow stores
 * the owning territory window and gives each button one user, or null for buttons beyond the list.
 * A background sprite is hidden until the opening animation finishes, moved to this window's
 * parent when closing begins, and destroyed once the closing animation completes. Cancel hides the
 * window, while Refresh and ChangePlayerTerritory pass the request to the stored window cast to
 * TerritoryWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RecommendTerritoryWindow : NGUI_windowBase
{
	private NGUI_windowBase territoryWin;
	
	public UISprite BackGround;
	
	public List<RecemondOccupyPlayerButton> buttons;
	
	public void InitRecommendTerritoryWindow(NGUI_windowBase territoryWin,RecommendTerritoryData recommendTerritoryData)
	{
		SetWindowCollider ();
		this.territoryWin = territoryWin;
		
		if(BackGround!=null)
		{
			BackGround.gameObject.SetActive(false);	
		}
		
		Debug.LogError("recommendTerritoryData.users::"+recommendTerritoryData.users.Count);
		// The button count drives the loop. For example, with 3 buttons and 2 users, buttons 0 and
		// 1 get users 0 and 1, and button 2 gets null.
		for(int i=0; i < buttons.Count;i++)
		{
			if(i < recommendTerritoryData.users.Count)
			{
				buttons[i].InitButton(recommendTerritoryData.users[i]);
			}
			else
			{
				buttons[i].InitButton(null);
			}
		}
	}
	
	public override void OnStartAnimComplete ()
	{
		base.OnStartAnimComplete ();
		if(BackGround!=null)
		{
			BackGround.gameObject.SetActive(true);	
		}
	}
	
	public override void OnBeginclosewindow ()
	{
		base.OnBeginclosewindow();
			if(BackGround!=null)
		{
			// Reparenting detaches the background from this window's transform, so it stays in
			// place while the window animates out until OnOverAnimComplete destroys it.
			BackGround.transform.parent = this.transform.parent;
		}
	}
	
	public override void OnOverAnimComplete ()
	{
		base.OnOverAnimComplete ();
		//动画结束以后销毁BackGround
		if(BackGround!=null)
		{
			Debug.LogError("OnOverAnimComplete===="+BackGround.transform.parent.name);
			Destroy(BackGround.gameObject);
		}
	}
	
	public void ChangePlayerTerritory(int playerId)
	{
		if(territoryWin != null)
		{
			(territoryWin as TerritoryWindow).GoToTerritoryLand(playerId);
		}
		else
		{
			Debug.LogError("ChangePlayerTerritory  ");
		}
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		// The cases compare against the clicked GameObject's name, so these strings must match the
		// button names exactly as written.
		switch(gameObjName)
		{
			case "Cancel":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				this.HideWindow(true);
				break;
			case "Refesh":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				(territoryWin as TerritoryWindow).GetRecommendPlayerTerritoryInfo(true);
				break;
		}
	}
}
