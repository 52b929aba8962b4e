/*
 * Fills each slot of the plant picker grid from TalentWindowControl.orgList. Every call first
 * resets the button to an empty, locked look. It then picks one of three states by index: a plant
 * slot, an opened but empty slot, or a locked slot at or beyond WareHouseManager's opened grid
 * amount. For plant slots it draws the icon, level, HP bar and quality color. It then shows
 * markers for whether the plant is placed in the garden, arena, territory or server battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TalentPlantReplaceContent : NGUI_contentBase1
{
	private TalentWindowControl talentWinControl;

	public override void CreateButton(int index, GameObject page, int buttonIndex)
	{
		base.CreateButton(index, page, buttonIndex);
		// Fetched on each call, so the list reflects the control's current state.
		this.talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl);
		List<OrganismsInfo> orgList = this.talentWinControl.orgList;
		// The button is the child at buttonIndex of the page object, while the plant is chosen by
		// the overall index.
		GameObject gameObject = page.transform.GetChild(buttonIndex).gameObject;
		TalentPlantReplaceButton component = gameObject.GetComponent<TalentPlantReplaceButton>();
		component.setFatherWindow(this.fatherWindow);
		// Everything is reset first because buttons are reused across pages and may still show an
		// earlier plant.
		component.HPBar.gameObject.SetActive(false);
		component.HPBarBack.gameObject.SetActive(false);
		component.ico.gameObject.SetActive(false);
		component.background.spriteName = "ico_back_lock";
		component.textLabel.gameObject.SetActive(false);
		component.DisableIcoInfo();
		component.background.color = new Color32(255, 255, 255, 255);
		component.ico.color = new Color32(255, 255, 255, 255);
		component.orgInfo = null;
		if (index < orgList.Count) {
			component.orgInfo = orgList[index];
			component.isLock = false;
			component.HPBar.gameObject.SetActive(true);
			component.HPBarBack.gameObject.SetActive(true);
			component.ico.gameObject.SetActive(true);
			component.textLabel.gameObject.SetActive(true);
			component.background.spriteName = "SmallPageBg2";
			component.EnableIcoInfo();
			component.ico.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(component.orgInfo.Pid);
			component.textLabel.text = "Lv." + component.orgInfo.Grade;
			// HpMax is compared as a string; "0" gives a full bar instead of dividing by zero.
			if (component.orgInfo.HpMax == "0") {
				component.HPBar.fillAmount = 1f;
			} else {
				// Hp and HpMax are parsed as decimals and the ratio is clamped to 1. For example,
				// Hp "300" of HpMax "600" fills half the bar, and "700" of "600" fills it fully.
				float num = (float)(decimal.Parse(component.orgInfo.Hp) / decimal.Parse(component.orgInfo.HpMax));
				component.HPBar.fillAmount = ((num <= 1f) ? num : 1f);
			}
			component.background.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(component.orgInfo.QualityId);
			// A plant with zero HP gets a red icon tint.
			if (decimal.Parse(component.orgInfo.Hp) == 0m) {
				component.ico.color = new Color(1f, 0f, 0f, 1f);
			}
		}
		// Slots past the plant list but within the opened grid amount are empty yet unlocked, so
		// they show the normal background and no icon.
		if (index >= orgList.Count && index < GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount()) {
			component.isLock = false;
			component.background.spriteName = "SmallPageBg2";
			component.background.color = new Color32(255, 255, 255, 255);
			component.ico.gameObject.SetActive(false);
		}
		// Slots at or past the opened grid amount are locked, and
		// TalentPlantReplaceButton.DoClickEvent then ignores clicks on them.
		if (index >= GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount()) {
			component.isLock = true;
			component.background.spriteName = "ico_back_lock";
			component.ico.gameObject.SetActive(false);
		}
		// Markers that already exist are hidden by scaling them to zero rather than deactivating
		// them, so restoring the scale shows them again.
		if (component.ico_InIco[0] != null) {
			component.ico_InIco[0].transform.localScale = UnityUtilty.GetVector3Zero();
		}
		if (component.ico_InIco[1] != null) {
			component.ico_InIco[1].transform.localScale = UnityUtilty.GetVector3Zero();
		}
		if (component.ico_InIco[2] != null) {
			component.ico_InIco[2].transform.localScale = UnityUtilty.GetVector3Zero();
		}
		if (component.ico_InIco[3] != null) {
			component.ico_InIco[3].transform.localScale = UnityUtilty.GetVector3Zero();
		}
		// Empty and locked slots stop here with every marker hidden.
		if (component.orgInfo == null) {
			return;
		}
		// A nonzero GardenID marks the plant as placed in the garden. The slot 0 marker is reused
		// if it exists; otherwise it is created once and stored.
		if (component.orgInfo.GardenID != 0) {
			if (component.ico_InIco[0] != null) {
				component.ico_InIco[0].transform.localScale = Vector3.one;
			} else {
				component.ico_InIco[0] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInGraden, component.gameObject);
			}
		}
		// The arena, territory and server-battle checks each scan their id list for this plant and
		// stop at the first match. A null list skips that check.
		if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() != null) {
			int[] organismIdsInArena = GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena().ToArray();
			for (int i = 0; i < organismIdsInArena.Length; i++) {
				int num2 = organismIdsInArena[i];
				if (component.orgInfo.Id == num2) {
					if (component.ico_InIco[1] != null) {
						component.ico_InIco[1].transform.localScale = Vector3.one;
					} else {
						component.ico_InIco[1] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInArena, component.gameObject);
					}
					break;
				}
			}
		}
		if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory() != null) {
			int[] organismIdsInTerritory = GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory().ToArray();
			for (int j = 0; j < organismIdsInTerritory.Length; j++) {
				int num3 = organismIdsInTerritory[j];
				if (num3 == component.orgInfo.Id) {
					if (component.ico_InIco[2] != null) {
						component.ico_InIco[2].transform.localScale = Vector3.one;
					} else {
						component.ico_InIco[2] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInTerritory, component.gameObject);
					}
					break;
				}
			}
		}
		if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle() != null) {
			int[] organismIdsInServerBattle = GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle().ToArray();
			for (int k = 0; k < organismIdsInServerBattle.Length; k++) {
				int num4 = organismIdsInServerBattle[k];
				if (num4 == component.orgInfo.Id) {
					if (component.ico_InIco[3] != null) {
						component.ico_InIco[3].transform.localScale = Vector3.one;
					} else {
						component.ico_InIco[3] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInServerBattle, component.gameObject);
					}
					break;
				}
			}
		}
	}
}
