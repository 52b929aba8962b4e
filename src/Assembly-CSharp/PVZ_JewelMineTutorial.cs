/*
 * Drives the jewel mine tutorial with fixed, locally built data and moves the new-player guide
 * window from step to step. StartJewelMineTutorial builds the gate data and both beat results,
 * which BeatZombie later hands out by index 0 or 1. ShowTutorialStep1 opens the guide and points
 * it at a zombie. ShowTutorialStep2 retargets it at the reward window's OK button once that window
 * finishes opening. ShowTutorialStep3 rewrites the text and adds a cloned OK button whose click
 * either reruns step 1 with index 2 or closes the guide. The newPlayerWin reference is shared by
 * all steps, so steps 2 and 3 do nothing unless step 1 has stored a window.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_JewelMineTutorial
{
    //Data for the tutorial

    private JewelMineGateInfo gateInfo;
    private JewelMineZombieBeatInfo beatZombie1Info;
    private JewelMineZombieBeatInfo beatZombie2Info;

    private NewPlayerGuideWindow newPlayerWin;
    /// <summary>
    /// Counts step-1 calls whose index matches the zombie name. The first match defers the guide
    /// layout until the window finishes opening, while the second match applies it immediately.
    /// </summary>
    private int showStep1Times = 0;

    private void InitJewelMineGateInfo()
    {
        gateInfo = new JewelMineGateInfo();
        gateInfo.canBuyCount = 0;
        gateInfo.count = 5;
        gateInfo.helper = 1;
        gateInfo.level = 0;
        gateInfo.levelReward = null;
        gateInfo.maxMultiple = 2;
        gateInfo.probability = 80;
        gateInfo.rate = 0;

        JewelMineZombiesInfo zombieInfoOne = new JewelMineZombiesInfo();
        zombieInfoOne.isSpecial = 0;
        zombieInfoOne.direction = 1;
        zombieInfoOne.maxHp = 1;
        zombieInfoOne.hp = 1;
        zombieInfoOne.id = 1;
        zombieInfoOne.picid = 1;
        zombieInfoOne.pos = 5;

        JewelMineZombiesInfo zombieInfoTwo = new JewelMineZombiesInfo();
        zombieInfoTwo.isSpecial = 0;
        zombieInfoTwo.direction = 0;
        zombieInfoTwo.maxHp = 1;
        zombieInfoTwo.hp = 1;
        zombieInfoTwo.id = 2;
        zombieInfoTwo.picid = 2;
        zombieInfoTwo.pos = 0;

        gateInfo.zombies = new List<JewelMineZombiesInfo>();
        gateInfo.zombies.Add(zombieInfoOne);
        gateInfo.zombies.Add(zombieInfoTwo);
    }
    
    private void InitJewelMineBeatZombieInfo()
    {
        // Result returned by BeatZombie for index 0: the zombie dies with multiplier 1 and three
        // beat rewards, and there are no first or level-up rewards.
        beatZombie1Info = new JewelMineZombieBeatInfo();
        beatZombie1Info.beatReward = new List<RewardToolInfo>() { new RewardToolInfo(1, 2), new RewardToolInfo(2, 2), new RewardToolInfo(3, 2) };
        beatZombie1Info.firstReward = null;
        beatZombie1Info.isDeath = 1;
        beatZombie1Info.isFirst = 0;
        beatZombie1Info.isLevelUp = 0;
        beatZombie1Info.multiple = 1;
        beatZombie1Info.probability = 100;
        beatZombie1Info.rate = 50;
        beatZombie1Info.upReward = null;

        // Result for index 1: also a kill, with multiplier 2, probability 0, rate 100 and its own
        // three beat rewards.
        beatZombie2Info = new JewelMineZombieBeatInfo();
        beatZombie2Info.beatReward = new List<RewardToolInfo>() { new RewardToolInfo(8, 4), new RewardToolInfo(6, 2), new RewardToolInfo(7, 2) };
        beatZombie2Info.firstReward = null;
        beatZombie2Info.isDeath = 1;
        beatZombie2Info.isFirst = 0;
        beatZombie2Info.isLevelUp = 0;
        beatZombie2Info.multiple = 2;
        beatZombie2Info.probability = 0;
        beatZombie2Info.rate = 100;
        beatZombie2Info.upReward = null;
    }

    private void InitTutorialData()
    {
        InitJewelMineGateInfo();
        InitJewelMineBeatZombieInfo();
    }

    private void SetNewPlayerWin(Transform zombieRoot)
    {
        // Any running TypewriterEffect is removed here, and a fresh one is added after the new
        // text is set. The new text then types out from its start at 18 characters per second.
        TypewriterEffect typedEffect = newPlayerWin.textLabel.GetComponent<TypewriterEffect>();
        if(typedEffect != null)
        {
            Object.Destroy(typedEffect);
        }

        // Anchors the guide group and ring 85 units above the zombie. The ring is scaled 1.5x and
        // the whole group 2x, and the text root sits 120 units right of and above the group.
        newPlayerWin.SetWholePosition(zombieRoot, new Vector3(0f, 85f, 0f));
        newPlayerWin.SetRingPosition(zombieRoot, new Vector3(0f, 85f, 0f), Vector3.one * 1.5f);
        newPlayerWin.SetWholeScale(Vector3.one * 2f);
        newPlayerWin.ActiveLabel(1);
        newPlayerWin.textRoot.transform.localPosition = newPlayerWin.whole.transform.localPosition + new Vector3(120f, 120f, 0f);

        newPlayerWin.textBack.transform.localScale = new Vector3(315f, 70f, 1f);
        newPlayerWin.textBack.transform.localPosition = new Vector3(-42f, -10f, newPlayerWin.textBack.transform.localPosition.z);

        newPlayerWin.textLabel.pivot = UIWidget.Pivot.TopLeft;
        newPlayerWin.textLabel.transform.localScale = Vector3.one * 25f;

        newPlayerWin.textLabel.lineWidth = 300;
        newPlayerWin.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_Tutorial1");

        newPlayerWin.textLabel.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 18;
    }

    public void ShowTutorialStep1(Transform zombieRoot,int index)
    {
        // The guide window reference is fetched again on every call. If the manager gives null,
        // the stored reference becomes null, and later steps skip their work.
        newPlayerWin = GameManager.GetInstance().NewPlayerGuideManager.OpenNewPlayerGuideWindow();
        if (newPlayerWin != null)
        {
            newPlayerWin.EnabelSelfCollider(false);

            //Only open "tap here" if the little animal is matched
            if ((index == 1 && zombieRoot.name.EndsWith("_1")) || (index == 2 && zombieRoot.name.EndsWith("_2")))
            {
                showStep1Times++;
                if (showStep1Times == 1)   
                {
                    // On the first match the layout waits for OnOpenNewPlayerWinComplete and
                    // captures this zombieRoot. A third or later match changes nothing beyond the
                    // collider.
                    newPlayerWin.OnOpenNewPlayerWinComplete = () => { SetNewPlayerWin(zombieRoot); };
                }
                else if (showStep1Times == 2)
                {
                    SetNewPlayerWin(zombieRoot);
                }
            }
        }
    }

    public void BeatZombie(int index, out JewelMineZombieBeatInfo zombieBeatInfo)
    {
        JewelMineZombieBeatInfo tempInfo = null;
        // Index 0 gives the first beat result and 1 the second. Any other index, or a call before
        // StartJewelMineTutorial, gives null.
        switch (index)
        {
            case 0:
                tempInfo = beatZombie1Info;
                break;
            case 1:
                tempInfo = beatZombie2Info;
                break;
        }
        zombieBeatInfo = tempInfo;
    }

    public void ShowTutorialStep2(RewardWindow rewardWin)
    {
        //Only if the new player guide win is open,then show the following tutorial
        if (newPlayerWin != null)
        {
            // The layout is deferred to OnRewardWindowOpenFinish, and assigning it replaces any
            // handler already stored there. It runs only if step 1 stored a guide window.
            rewardWin.OnRewardWindowOpenFinish = () =>
            {
                TypewriterEffect typedEffect = newPlayerWin.textLabel.GetComponent<TypewriterEffect>();
                if (typedEffect != null)
                {
                    Object.Destroy(typedEffect);
                }

                newPlayerWin.SetWholePosition(rewardWin.OkButton.transform, new Vector3(0f, 0f, 0f));
                newPlayerWin.SetRingPosition(rewardWin.OkButton.transform, new Vector3(0f, 0f, 0f), Vector3.one * 1.2f);
                newPlayerWin.SetWholeScale(Vector3.one * 2f);
                newPlayerWin.ActiveLabel(1);
                // The text root is placed 70 right and 90 up from the guide group, and the text
                // background becomes 250 by 50.
                newPlayerWin.textRoot.transform.localPosition = newPlayerWin.whole.transform.localPosition + new Vector3(70f, 90f, 0f);
                newPlayerWin.textBack.transform.localScale = new Vector3(250f, 50f, 1f);
                newPlayerWin.textBack.transform.localPosition = new Vector3(-75f, 0f, newPlayerWin.textBack.transform.localPosition.z);
                
                newPlayerWin.textLabel.lineWidth = 345;
                newPlayerWin.textLabel.transform.localScale = Vector3.one * 25f;
                newPlayerWin.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_Tutorial2");
                newPlayerWin.textLabel.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 18;
            };     
        }
    }

    private GameObject AddOkButton(Transform parentTran,Transform zombieRoot,int index)
    {
        // Clones the source object, reparents it under the text label's parent and removes its
        // NGUI_buttonBase. It relabels the clone and sets its sprite and collider to 80 by 40, so
        // the clone carries only the click handler below.
        GameObject tempGo = GameObject.Instantiate(parentTran.gameObject) as GameObject;
        if (tempGo != null)
        {
            tempGo.SetActive(true);

            tempGo.transform.parent = newPlayerWin.textLabel.transform.parent;
            // Index 2 places the button 40 units lower than index 1. Any other index keeps the
            // position copied from the source.
            switch (index)
            {
                case 1:
                    tempGo.transform.localPosition = new Vector3(100f, -88f, 0f);
                    break;
                case 2:
                    tempGo.transform.localPosition = new Vector3(100f, -128f, 0f);
                    break;
            }
            
            tempGo.transform.localScale = Vector3.one;

            NGUI_buttonBase nguiButtobBase = tempGo.GetComponent<NGUI_buttonBase>();
            if(nguiButtobBase != null)
            {
                Object.Destroy(nguiButtobBase);
            }

            //Change the button name and scale
            tempGo.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@battleAward002");
            tempGo.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(80f, 40f, 0f);

            //Change the button collider size
            tempGo.GetComponent<BoxCollider>().size = new Vector3(80f, 40f, 0f);

            UIEventListener.Get(tempGo).onClick = (GameObject go) =>
            {
                // Index 1 destroys this button and reruns step 1 with index 2, which only acts if
                // zombieRoot's name ends in "_2". Index 2 marks the guide window to be destroyed
                // on close, then hides it.
                switch (index)
                {
                    case 1:
                        Object.Destroy(tempGo);
                        ShowTutorialStep1(zombieRoot, 2);
                        break;
                    case 2:
                        newPlayerWin.DestroyWhenClose = true;
                        newPlayerWin.hideWindow();
                        break;
                }
            };
        }
        return tempGo;
    }

    public void ShowTutorialStep3(Transform buttonTran,Transform zombieRoot,int index)
    {
        if (newPlayerWin != null)
        {
            newPlayerWin.textRoot.transform.localPosition = new Vector3(85f, 150f, 0f);
            // Indexes 1 and 2 differ in text key and text background: 135 tall at y -45 for index
            // 1, and 175 tall at y -65 for index 2. Both remove and re-add the typewriter at 25
            // characters per second. Other indexes change only the text root position before the
            // button is added.
            switch (index)
            {
                case 1:
                    TypewriterEffect typedEffect = newPlayerWin.textLabel.GetComponent<TypewriterEffect>();
                    if (typedEffect != null)
                    {
                        Object.Destroy(typedEffect);
                    }
                    newPlayerWin.textBack.transform.localPosition = new Vector3(-25f, -45f, newPlayerWin.textBack.transform.localPosition.z);
                    
                    newPlayerWin.textLabel.pivot = UIWidget.Pivot.TopLeft;
                    newPlayerWin.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_Tutorial3");
                    newPlayerWin.textLabel.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 25;

                    newPlayerWin.textBack.transform.localScale = new Vector3(365f, 135f, newPlayerWin.textBack.transform.localScale.z);
                    break;
                case 2:
                    TypewriterEffect typedEffect2 = newPlayerWin.textLabel.GetComponent<TypewriterEffect>();
                    if (typedEffect2 != null)
                    {
                        Object.Destroy(typedEffect2);
                    }
                    newPlayerWin.textLabel.pivot = UIWidget.Pivot.TopLeft;
                    newPlayerWin.textBack.transform.localPosition = new Vector3(-25f,-65f,newPlayerWin.textBack.transform.localPosition.z);
                    newPlayerWin.textBack.transform.localScale = new Vector3(365f, 175f, newPlayerWin.textBack.transform.localScale.z);
                    newPlayerWin.textLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_Tutorial4");
                    newPlayerWin.textLabel.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 25;
                    break;
            }

            // The ring and guide group are re-anchored onto the new OK button at normal scale, so
            // this must run after the button is created.
            GameObject okButton = AddOkButton(buttonTran,zombieRoot,index);

            //Change the position of the two new player window
            newPlayerWin.SetWholePosition(okButton.transform, new Vector3(0f, 0f, 0f));
            newPlayerWin.SetRingPosition(okButton.transform, new Vector3(0f, 0f, 0f), Vector3.one);
            newPlayerWin.SetWholeScale(Vector3.one);
        }
    }
    
    public void StartJewelMineTutorial(out JewelMineGateInfo jewelMineGateInfo)
    {    
        //Init the tutorial data
        InitTutorialData();

        // Hands back the freshly built gate data. BeatZombie depends on this call having run,
        // because the beat results are built in the same step.
        jewelMineGateInfo = gateInfo;
    }
}
