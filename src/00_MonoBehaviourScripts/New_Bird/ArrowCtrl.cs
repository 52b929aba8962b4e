/*
 * Animates a guide arrow. init stores a start position and a direction, rotates the sprite to
 * point that way, and starts an endless iTween ping-pong that bounces it 20 units along one local
 * axis at speed 50. Up is the only direction whose offset is multiplied by the NGUI ScreenScaleY.
 */
using UnityEngine;
using System.Collections;

public class ArrowCtrl : MonoBehaviour {
	public UISprite arrow;
	Vector3 beginPos;
	ArrowDerection arrowD=ArrowDerection.ToawardsDown;
	
	/// <summary>
	/// An ArrowDerection value not listed in the switch starts no movement at all.
	/// </summary>
	public void init(ArrowDerection ad, Vector3 beginPositon)
	{
		Debug.Log("ArrowCtrl=============="+ad.ToString());
		arrowD=ad;
		beginPos = beginPositon;
		switch (arrowD)
		{
		case ArrowDerection.ToawardsDown: DownMove();break;
		case ArrowDerection.ToawardsUp: UpMove();break;
		case ArrowDerection.ToawardsLeft: LeftMove();break;
		case ArrowDerection.ToawardsRight: RightMove();break;
		
		}
	}
	
	private void DownMove()
	{
		transform.localScale = Vector3.one;
		transform.localEulerAngles = Vector3.zero;
		Hashtable _tan = new Hashtable();
		// The target is 20 below the start, so beginPos.y 100 gives 80; the ping-pong loop then
		// swings back and repeats.
		_tan.Add("y", beginPos.y-20);
		_tan.Add("easeType", iTween.EaseType.linear);
		_tan.Add("speed", 50f);
		_tan.Add("loopType", "pingPong");
		_tan.Add("islocal", true);
		iTween.MoveTo(gameObject, _tan);
		Debug.Log(" move down.......................");
	}
	
	
	private void UpMove()
	{
		transform.localEulerAngles = UnityUtilty.GetVector3Zero(); 
		transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
		Hashtable _tan = new Hashtable();
		// The upward offset is scaled, so with ScreenScaleY 1.5 and beginPos.y 100 the target is
		// 100 + 30 = 130.
		float _y = beginPos.y + 20 * GameManager.GetInstance().NGUIManager.ScreenScaleY;
		Debug.LogError("---------------------" + _y);
		_tan.Add("y", _y);
		
		_tan.Add("islocal", true);
		_tan.Add("easeType", iTween.EaseType.linear);
		_tan.Add("speed", 50f);
		_tan.Add("loopType", "pingPong");
		iTween.MoveTo(gameObject, _tan);
	}
	
	private void RightMove()
	{	
		transform.localEulerAngles  = UnityUtilty.GetVector3Zero(); 
		transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
		float _x = beginPos.x + 20;
		Hashtable _tan = new Hashtable();
		_tan.Add("easeType", iTween.EaseType.linear);
		_tan.Add("x", _x);
		_tan.Add("islocal", true);
		_tan.Add("speed", 50f);
		_tan.Add("loopType", "pingPong");
		
		
		iTween.MoveTo(gameObject, _tan);
	}
	
	private void LeftMove()
	{
		transform.localEulerAngles = UnityUtilty.GetVector3Zero();    
		// Left uses a local -90 rotation, while Right and Up set the world rotation instead.
		transform.localEulerAngles = new Vector3(0, 0, -90); 
		Hashtable _tan = new Hashtable();
		float _x = beginPos.x - 20;
		_tan.Add("x", _x);
		_tan.Add("easeType", iTween.EaseType.linear);
		_tan.Add("speed", 50f);
		_tan.Add("islocal", true);
		_tan.Add("loopType", "pingPong");
		iTween.MoveTo(gameObject, _tan);
	}

 
 

}
