/*
 * Shows the selected plant's soul level in the tooltip header. Level 0 shows the inactive root
 * with a localized text, and other levels show the active root with X and the level, e.g. X4. The
 * extra labels are hidden at level 10 and shown otherwise.
 */
using UnityEngine;

public class PlantTalentTooltipLevelDisplay : pvz_monobase 
{
	public GameObject disActiveRoot;
	public UILabel disLabel;
	public GameObject activeRoot;
	public UILabel levelLabel;
	public UILabel[] labels;
	
	private TalentWindowControl talentWinControl;
	
	public void SetLevel()
	{
		talentWinControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
		OrganismsInfo currentOrg = talentWinControl.currentPlant;
		int level = currentOrg.SoulTalent.soul;
		if(level == 0)
		{
			disActiveRoot.SetActive(true);
			activeRoot.SetActive(false);
			disLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_window_plantGenius33");
		}
		else
		{
			disActiveRoot.SetActive(false);
			activeRoot.SetActive(true);
			levelLabel.text = "X" + level;
		}
		CheckIsTopSoulLevel(level);
	}
	
	private void CheckIsTopSoulLevel(int level)
	{
		// A null labels array means there are no extra labels, so nothing is toggled.
		if (labels == null) {
			
			return;
		}
		if(level == 10)
		{    
			for(int i = 0; i < labels.Length; i++)
			{
				labels[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < labels.Length; i++)
			{
				labels[i].gameObject.SetActive(true);
			}
		}
	}
}
