/*
 * Button that stores a group id and keeps the base click behaviour.
 */
using UnityEngine;

public class CrossserverButtonToGuess :NGUI_buttonBase
{
	public string groupId;
	public void Init(string id){
		groupId = id;
	}
	public override void DoClickEvent(){
		base.DoClickEvent ();
	}
}
