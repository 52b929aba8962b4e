/*
 * Places up to six garden plants in a private garden view. initPrivate copies the server's plant
 * list into a hashtable keyed by list index. For each of keys 0 to 5 that has an entry, it loads
 * the plant model by pid, parents it under the matching plantNNParent, sets its local position
 * from the plant's grid coordinates and scales it to 0.75. The six plant, parent and info fields
 * are parallel, one set per slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GardenPrivateContent : MonoBehaviour 
{
	public GameObject plant01;		
	public GameObject plant02;		
	public GameObject plant03;		
	public GameObject plant04;		
	public GameObject plant05;		
	public GameObject plant06;		
	
	public GameObject plant01Parent;		
	public GameObject plant02Parent;		
	public GameObject plant03Parent;		
	public GameObject plant04Parent;		
	public GameObject plant05Parent;		
	public GameObject plant06Parent;		
	
	
	public GardenOrgInfo gardenInfo1;		
	public GardenOrgInfo gardenInfo2;		
	public GardenOrgInfo gardenInfo3;		
	public GardenOrgInfo gardenInfo4;		
	public GardenOrgInfo gardenInfo5;		
	public GardenOrgInfo gardenInfo6;		
	Dictionary<int,GardenOrgInfo> dicGardenInfo;
	Dictionary<int,GameObject> dicGameObjPlant;
	
	public Hashtable hash;
	
	public void initPrivate(GardenIndex gardenIndex)
	{
			Debug.LogError("获取信息！initPrivate");
			// A new table is built on each call; its keys are list positions 0 to Count - 1.
			hash = new Hashtable();
			//给hahstable赋值，存放garden
			for(int i=0;i<gardenIndex.gorganism.Count;i++)
			{
				hash.Add(i,gardenIndex.gorganism[i]);
			}
			
			//给Garden信息赋值
			if(hash[0]!=null)
			{
				// A Hashtable returns null for a missing key, so a list shorter than six skips the
				// remaining slots, and entries past index 5 are never read.
				gardenInfo1 = hash[0] as GardenOrgInfo;
				// The position comes straight from position_x and position_y as local coordinates,
				// and the 0.75 scale shrinks the model in this view.
				plant01 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo1.pid,false);
				plant01.transform.parent = plant01Parent.transform;
				plant01.transform.localPosition = new Vector2(gardenInfo1.position_x,gardenInfo1.position_y);
				plant01.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
			if(hash[1]!=null)
			{
				// Slots 2 to 6 repeat the steps of slot 1 with their own info, model and parent
				// fields.
				gardenInfo2 = hash[1] as GardenOrgInfo;
				plant02 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo2.pid,false);
				plant02.transform.parent = plant02Parent.transform;
				plant02.transform.localPosition = new Vector2(gardenInfo2.position_x,gardenInfo2.position_y);
				plant02.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
			if(hash[2]!=null)
			{
				gardenInfo3 = hash[2] as GardenOrgInfo;
				plant03 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo3.pid,false);
				plant03.transform.parent = plant03Parent.transform;
				plant03.transform.localPosition = new Vector2(gardenInfo3.position_x,gardenInfo3.position_y);
				plant03.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
			if(hash[3]!=null)
			{
				gardenInfo4 = hash[3] as GardenOrgInfo;
				plant04 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo4.pid,false);
				plant04.transform.parent = plant04Parent.transform;
				plant04.transform.localPosition = new Vector2(gardenInfo4.position_x,gardenInfo4.position_y);
				plant04.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
			if(hash[4]!=null)
			{
				gardenInfo5 = hash[4] as GardenOrgInfo;
				plant05 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo5.pid,false);
				plant05.transform.parent = plant05Parent.transform;
				plant05.transform.localPosition = new Vector2(gardenInfo5.position_x,gardenInfo5.position_y);
				plant05.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
			if(hash[5]!=null)
			{
				gardenInfo6 = hash[5] as GardenOrgInfo;
				plant06 = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(gardenInfo6.pid,false);
				plant06.transform.parent = plant06Parent.transform;
				plant06.transform.localPosition = new Vector2(gardenInfo6.position_x,gardenInfo6.position_y);
				plant06.transform.localScale = new Vector3(0.75f,0.75f,1);
			}
	}
	

}
