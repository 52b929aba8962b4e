/*
 * Holds six cell sprites assigned in the Unity inspector; initCell has an empty body.
 */
using UnityEngine;

public class GardenPrivatePlant : MonoBehaviour {
	
	public UISprite cell01;
    public UISprite cell02;
    public UISprite cell03;
    public UISprite cell04;
    public UISprite cell05;
    public UISprite cell06;

	public void initCell()
	{
	}
}
