/*
 * Shows a name and level in two labels, each after a colour tag.
 */
using UnityEngine;

public class CrossServerWindowOrgTips : pvz_monobase{

	public UILabel name;
	public UILabel level;


	public void InitUI(string name , string level)
	{
		this.name.text = "[46EA0C]"+name;
		this.level.text = "[FFFFFF]"+level;

	}
}
