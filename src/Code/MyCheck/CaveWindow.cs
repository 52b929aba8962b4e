/*
 * Drives the cave screen for three hunt modes (Myhunt, Frihunt, Darkhunt). CaveWindowInit picks a
 * first cave ID from the battle type and a level value. MyHuntInit then lays out the cave slots
 * and fills them with buttons and monster models from cavectrl.caveInfoLocal, and DestoryMonster
 * empties the slots before a refill. In buttonEventBase, clicks move between floors or between
 * friends by sending SendCaveInfo requests and updating cavectrl.Floor, while the title bar
 * switches between the player's own currencies and a friend's info. State lives in cavectrl
 * (Floor, friendindex, viewed player id, caveInfoLocal) and in CaveManager's current player and
 * level, and CaveWindowInit must run first so that cavectrl is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CaveWindow : NGUI_windowBase
{
    /// <summary>
    /// Destroys every child under each CaveN slot of monsterList_root, which empties the cave
    /// buttons and models before a new floor or friend is loaded. Slots are looked up by the name
    /// "Cave" + (i + 1), so the root's children must be named Cave1 up to CaveN with no gaps for
    /// each lookup to find its slot.
    /// </summary>
    public void DestoryMonster()
    {
        for (int i = 0; i < this.monsterList_root.transform.GetChildCount(); i++)
        {
            GameObject gameObject = this.monsterList_root.transform.FindChild("Cave" + (i + 1)).gameObject;
            if (gameObject.transform.childCount > 0)
            {
                // Object.Destroy is deferred to the end of the frame, so the child count stays
                // fixed while this loop runs and indexing by j reaches every child.
                for (int j = 0; j < gameObject.transform.GetChildCount(); j++)
                {
                    GameObject gameObject2 = gameObject.transform.GetChild(j).gameObject;
                    if (gameObject2 != null)
                    {
                        UnityEngine.Object.Destroy(gameObject2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the controller and chooses the first cave ID for MyHuntInit from the battle type and
    /// level. For Myhunt, level 5 gives 79 and level 3 gives 46, each after clearing old slots; any
    /// other level gives 13 without clearing. Frihunt and Darkhunt hand the level to their own
    /// mapping methods.
    /// </summary>
    public void CaveWindowInit(CaveCtrl cc, int level)
    {
        // cavectrl has to be set before anything else, because every other method reads Floor, the
        // battle type and the cave data from it.
        this.cavectrl = cc;
        switch (this.cavectrl.GetCurrentCaveBattleType())
        {
            case BattleType.Myhunt:
                Debug.Log("8888888888" + this.cavectrl.GetCurrentCaveBattleType());
                if (level == 5)
                {
                    this.DestoryMonster();
                    this.MyHuntInit(79);
                }
                else if (level == 3)
                {
                    this.DestoryMonster();
                    this.MyHuntInit(46);
                }
                else
                {
                    this.MyHuntInit(13);
                }
                break;
            case BattleType.Frihunt:
                this.FriendHuntInit(level);
                break;
            case BattleType.Darkhunt:
                // Darkhunt swaps the background before building the floor, while the other two
                // modes keep the current texture.
                this.BG.mainTexture = (Resources.Load("PVZ/texture/BackGround/backGround_06") as Texture2D);
                this.ELFHuntInit(level);
                break;
        }
    }

    /// <summary>
    /// Builds one floor in three steps: it repositions the cave slots for the floor, sets the
    /// navigation buttons from firstID, and then fills the slots from cavectrl.caveInfoLocal. Cave
    /// IDs run consecutively from firstID up to max_id, one per slot, with caves[k] going into slot
    /// Cave(k+1).
    /// </summary>
    public void MyHuntInit(int firstID)
    {
        Debug.Log("cavectrl.Floor:" + this.cavectrl.Floor);
        // Floors 2 and 3 outside Darkhunt use a 12-slot grid of four rows of three, with z running
        // from -15 in the bottom row to 0 in the top row. Floor 1 keeps the positions the slots
        // already have.
        if (this.cavectrl.Floor != 1 && this.cavectrl.GetCurrentCaveBattleType() != BattleType.Darkhunt)
        {
            this.twoandthree[0] = new Vector3(-187.41f, -269.5f, -15f);
            this.twoandthree[1] = new Vector3(1.1f, -265.9f, -15f);
            this.twoandthree[2] = new Vector3(181.21f, -263.8f, -15f);
            this.twoandthree[3] = new Vector3(-217.5f, -164.7f, -10f);
            this.twoandthree[4] = new Vector3(-20.5f, -158.21f, -10f);
            this.twoandthree[5] = new Vector3(181.4f, -167.6f, -10f);
            this.twoandthree[6] = new Vector3(-176.5f, -64.8f, -5f);
            this.twoandthree[7] = new Vector3(26.5f, -70.5f, -5f);
            this.twoandthree[8] = new Vector3(212.2f, -73.5f, -5f);
            this.twoandthree[9] = new Vector3(-132.1f, 21.9f, 0f);
            this.twoandthree[10] = new Vector3(56.4f, 23.9f, 0f);
            this.twoandthree[11] = new Vector3(227f, 25.7f, 0f);
            // Writes twoandthree[0..11] onto Cave1..Cave12 under CaveRoot, so the array and the
            // slot names must both cover 12 entries.
            for (int i = 1; i <= 12; i++)
            {
                base.transform.FindChild("CaveRoot").FindChild("Cave" + i).localPosition = this.twoandthree[i - 1];
            }
        }
        // Darkhunt moves only Cave4..Cave9 into two rows of three; Cave1..Cave3 and Cave10..Cave12
        // keep their positions.
        if (this.cavectrl.GetCurrentCaveBattleType() == BattleType.Darkhunt)
        {
            this.vector[0] = new Vector3(-176.8f, -97.64f, -10f);
            this.vector[1] = new Vector3(27.4f, -97.64f, -10f);
            this.vector[2] = new Vector3(231.7f, -97.64f, -10f);
            this.vector[3] = new Vector3(-129f, 39.3f, -5f);
            this.vector[4] = new Vector3(60f, 39.3f, -5f);
            this.vector[5] = new Vector3(246.5f, 39.3f, -5f);
            base.transform.FindChild("CaveRoot").FindChild("Cave4").localPosition = this.vector[0];
            base.transform.FindChild("CaveRoot").FindChild("Cave5").localPosition = this.vector[1];
            base.transform.FindChild("CaveRoot").FindChild("Cave6").localPosition = this.vector[2];
            base.transform.FindChild("CaveRoot").FindChild("Cave7").localPosition = this.vector[3];
            base.transform.FindChild("CaveRoot").FindChild("Cave8").localPosition = this.vector[4];
            base.transform.FindChild("CaveRoot").FindChild("Cave9").localPosition = this.vector[5];
        }
        // For the first IDs listed here, Last and Next are hidden, and Left is hidden only for 13
        // and 25. Any other firstID, including 1, 34 and 67 from FriendHuntInit, shows Last and
        // Next and leaves Left as it was.
        if (firstID == 13 || firstID == 46 || firstID == 79 || firstID == 25 || firstID == 58)
        {
            this.LastButton.SetActive(false);
            this.NextButton.SetActive(false);
            if (firstID == 13 || firstID == 25 || firstID == 1)
            {
                this.LeftButton.SetActive(false);
            }
            else
            {
                this.LeftButton.SetActive(true);
            }
        }
        else
        {
            this.LastButton.SetActive(true);
            this.NextButton.SetActive(true);
        }
        // A max_id of 0 lists no cave, so a single open-cave button goes into Cave1 and its caveID
        // becomes the floor's first cave for the battle type; for example, Myhunt floor 2 gives
        // 46. A floor with no matching branch, such as Darkhunt floor 3, leaves caveID as the
        // component already holds it.
        if (this.cavectrl.caveInfoLocal.max_id == 0)
        {
            Debug.Log("firstID  " + firstID);
            Debug.LogError("caveInfoLocal.max_id  " + this.cavectrl.caveInfoLocal.max_id);
            // The caveOpen sprite is parented under the button and centered on it, and then the
            // button is parented under the Cave1 slot.
            GameObject gameObject = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_caveButton");
            GameObject gameObject2 = GameManager.GetInstance().NGUIManager.OpenWindow("Sprite (caveOpen)");
            gameObject2.transform.parent = gameObject.transform;
            gameObject2.transform.localPosition = Vector3.zero;
            gameObject.transform.parent = this.monsterList_root.transform.FindChild("Cave1");
            gameObject.transform.localPosition = Vector3.zero;
            CaveButtonInit component = gameObject.GetComponent<CaveButtonInit>();
            component.setFatherWindow(this);
            if (this.cavectrl.GetCurrentCaveBattleType() == BattleType.Frihunt)
            {
                if (this.cavectrl.Floor == 1)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 1;
                }
                if (this.cavectrl.Floor == 2)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 34;
                }
                if (this.cavectrl.Floor == 3)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 67;
                }
            }
            else if (this.cavectrl.GetCurrentCaveBattleType() == BattleType.Myhunt)
            {
                if (this.cavectrl.Floor == 1)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 13;
                }
                if (this.cavectrl.Floor == 2)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 46;
                }
                if (this.cavectrl.Floor == 3)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 79;
                }
            }
            else if (this.cavectrl.GetCurrentCaveBattleType() == BattleType.Darkhunt)
            {
                if (this.cavectrl.Floor == 1)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 25;
                }
                if (this.cavectrl.Floor == 2)
                {
                    gameObject.GetComponent<CaveButtonInit>().caveID = 58;
                }
            }
        }
        else
        {
            // num walks cave IDs and num2 walks slots from 0. For example, firstID 13 with max_id
            // 15 fills Cave1..Cave3 with caves[0..2] for IDs 13..15, then adds an open button for
            // ID 16 in Cave4.
            int num = firstID;
            int num2 = 0;
            // caves must hold at least max_id - firstID + 1 entries, because caves[num2] is read
            // for each ID up to max_id.
            while (num <= this.cavectrl.caveInfoLocal.max_id)
            {
                int num3 = -1;
                GameObject gameObject = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_caveButton");
                gameObject.GetComponent<NGUI_buttonBase>().fatherWindow = this;
                gameObject.name = "PVZ_caveButton" + num;
                // localPosition is set both before and after reparenting, since changing the
                // parent keeps the world position; the second assignment is the one that places
                // the button at (1,1,1) relative to its slot.
                gameObject.transform.localPosition = new Vector3(1f, 1f, 1f);
                gameObject.transform.parent = this.monsterList_root.transform.FindChild("Cave" + (num2 + 1));
                gameObject.transform.localPosition = new Vector3(1f, 1f, 1f);
                CaveButtonInit component = gameObject.GetComponent<CaveButtonInit>();
                component.setFatherWindow(this);
                component.InitCaveButton(this.cavectrl.caveInfoLocal.caves[num2]);
                gameObject.GetComponent<CaveButtonInit>().cavelistindex = num2;
                // Floors 2 and 3 use icon id 800 for every cave, while floor 1 looks the icon up
                // from the cave's cave_num through CaveManager.
                if (this.cavectrl.Floor == 2 || this.cavectrl.Floor == 3)
                {
                    num3 = 800;
                }
                else
                {
                    num3 = GameManager.GetInstance().CaveManager.GetCaveInfoById(this.cavectrl.caveInfoLocal.caves[num2].cave_num).CaveIconId;
                }
                GameManager.GetInstance().CaveManager.CreateMonsterModel(this.cavectrl.caveInfoLocal.caves[num2].state, num3, gameObject, this.monsterList_root.transform.FindChild("Cave" + (num2 + 1)));
                // For icon 800, the sprite depth falls by row: Cave1–3 get 3, Cave4–6 get 2,
                // Cave7–9 get 1 and Cave10–12 get 0. In the 12-slot layout the lower rows sit
                // nearer the front, so they draw over the rows above. The sprite is searched for
                // under the button's child "800(Clone)", or under "800_head(Clone)" when that
                // child is absent.
                if (num3 == 800)
                {
                    if (gameObject.transform.parent.name == "Cave1" || gameObject.transform.parent.name == "Cave2" || gameObject.transform.parent.name == "Cave3")
                    {
                        if (gameObject.transform.FindChild("800(Clone)"))
                        {
                            gameObject.transform.FindChild("800(Clone)").GetComponentInChildren<UISprite>().depth = 3;
                        }
                        else
                        {
                            gameObject.transform.FindChild("800_head(Clone)").GetComponentInChildren<UISprite>().depth = 3;
                        }
                    }
                    if (gameObject.transform.parent.name == "Cave4" || gameObject.transform.parent.name == "Cave5" || gameObject.transform.parent.name == "Cave6")
                    {
                        if (gameObject.transform.FindChild("800(Clone)"))
                        {
                            gameObject.transform.FindChild("800(Clone)").GetComponentInChildren<UISprite>().depth = 2;
                        }
                        else
                        {
                            gameObject.transform.FindChild("800_head(Clone)").GetComponentInChildren<UISprite>().depth = 2;
                        }
                    }
                    if (gameObject.transform.parent.name == "Cave7" || gameObject.transform.parent.name == "Cave8" || gameObject.transform.parent.name == "Cave9")
                    {
                        if (gameObject.transform.FindChild("800(Clone)"))
                        {
                            gameObject.transform.FindChild("800(Clone)").GetComponentInChildren<UISprite>().depth = 1;
                        }
                        else
                        {
                            gameObject.transform.FindChild("800_head(Clone)").GetComponentInChildren<UISprite>().depth = 1;
                        }
                    }
                    if (gameObject.transform.parent.name == "Cave10" || gameObject.transform.parent.name == "Cave11" || gameObject.transform.parent.name == "Cave12")
                    {
                        if (gameObject.transform.FindChild("800(Clone)"))
                        {
                            gameObject.transform.FindChild("800(Clone)").GetComponentInChildren<UISprite>().depth = 0;
                        }
                        else
                        {
                            gameObject.transform.FindChild("800_head(Clone)").GetComponentInChildren<UISprite>().depth = 0;
                        }
                    }
                }
                // After the last listed cave, an extra open-cave button for max_id + 1 goes into
                // the next slot, unless max_id is one of the listed values. For example, firstID 1
                // with max_id 12 fills Cave1..Cave12 and adds nothing, while max_id 15 adds ID 16.
                // The break leaves the loop that would end anyway, because num equals max_id.
                if (num == this.cavectrl.caveInfoLocal.max_id)
                {
                    if (this.cavectrl.caveInfoLocal.max_id == 12 || this.cavectrl.caveInfoLocal.max_id == 45 || this.cavectrl.caveInfoLocal.max_id == 78 || this.cavectrl.caveInfoLocal.max_id == 24 || this.cavectrl.caveInfoLocal.max_id == 57 || this.cavectrl.caveInfoLocal.max_id == 90 || this.cavectrl.caveInfoLocal.max_id == 33 || this.cavectrl.caveInfoLocal.max_id == 66)
                    {
                        break;
                    }
                    GameObject gameObject2 = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_caveButton");
                    GameObject gameObject3 = GameManager.GetInstance().NGUIManager.OpenWindow("Sprite (caveOpen)");
                    gameObject2.GetComponent<NGUI_buttonBase>().fatherWindow = this;
                    gameObject3.transform.parent = gameObject2.transform;
                    gameObject3.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gameObject2.name = "PVZ_caveButton" + (num + 1);
                    gameObject2.transform.localPosition = new Vector3(1f, 1f, 1f);
                    gameObject2.transform.parent = this.monsterList_root.transform.FindChild("Cave" + (num2 + 2));
                    gameObject2.transform.localPosition = new Vector3(1f, 1f, 1f);
                    gameObject2.GetComponent<CaveButtonInit>().caveID = num + 1;
                }
                num++;
                num2++;
            }
        }
    }

    /// <summary>
    /// Maps a Frihunt level to a first cave ID: -3 gives 67 and -2 gives 34, each after clearing
    /// old slots. Any other level gives 1, and Left is hidden afterwards because MyHuntInit leaves
    /// it unchanged for ID 1.
    /// </summary>
    public void FriendHuntInit(int level)
    {
        if (level == -3)
        {
            this.DestoryMonster();
            this.MyHuntInit(67);
        }
        else if (level == -2)
        {
            this.DestoryMonster();
            this.MyHuntInit(34);
        }
        else
        {
            this.MyHuntInit(1);
            this.LeftButton.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a Darkhunt level: 4 clears the slots and gives 58, and 2 gives 25 without clearing. Any
    /// other level builds no caves.
    /// </summary>
    public void ELFHuntInit(int level)
    {
        if (level == 4)
        {
            this.DestoryMonster();
            this.MyHuntInit(58);
        }
        else if (level == 2)
        {
            this.MyHuntInit(25);
        }
    }

    /// <summary>
    /// Handles clicks by object name after the base handler runs. backButton leaves the cave
    /// screen, nextCaveButton and ButtonLastLayer step one floor up or down, and next_button and
    /// previous_button step through friendslist.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Leaving resets the shared state to the player's own cave: friendindex becomes -1,
        // CaveManager's current player becomes the player's own ID, and the current level becomes
        // 0.
        if (gameObjName == "backButton")
        {
            this.cavectrl.OpenMainWindow();
            this.cavectrl.CloseWindow();
            this.cavectrl.friendindex = -1;
            GameManager.GetInstance().CaveManager.currentCavePlayerId = GameManager.GetInstance().PlayerManager.playerInfo.player_ID;
            GameManager.GetInstance().CaveManager.currentCaveLevel = 0;
            // In Frihunt the title bar may be showing a friend, with the currencies hidden and the
            // VIP collider off. Everything is switched back on and the title is reinitialized with
            // the player's hunt count.
            if (this.cavectrl.GetCurrentCaveBattleType() == BattleType.Frihunt)
            {
                TitleWindowControl titleWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
                if (titleWindowControl.titlewin == null)
                {
                    Debug.Log("titlewin is null");
                }
                if (titleWindowControl.titlewin.RMBRoot == null)
                {
                    Debug.Log("titlewin.RMBRoot is null");
                }
                if (!titleWindowControl.titlewin.RMBRoot.activeInHierarchy)
                {
                    titleWindowControl.titlewin.RMBRoot.SetActive(true);
                }
                if (!titleWindowControl.titlewin.GoldRoot.activeInHierarchy)
                {
                    titleWindowControl.titlewin.GoldRoot.SetActive(true);
                }
                if (!titleWindowControl.titlewin.ExpRoot.activeInHierarchy)
                {
                    titleWindowControl.titlewin.ExpRoot.SetActive(true);
                }
                if (!titleWindowControl.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled)
                {
                    titleWindowControl.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = true;
                }
                titleWindowControl.titlewin.InitTitleWindow(titleWindowControl, ChallengeTimesType.HuntingGrounds, GameManager.GetInstance().PlayerManager.playerInfo.hunt_count, null);
            }
            if (this.cavectrl.friendBoxWindow != null)
            {
                this.cavectrl.friendBoxWindow.HideWindow(true);
            }
            // For a player whose is_new is 1, a window-event message is dispatched and the method
            // returns.
            if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
            {
                NGUIMessage nguimessage = new NGUIMessage();
                nguimessage.ExtralMessage = "New Friend Hunting is exit";
                GameManager.GetInstance().WindowEventManager.DispatchMessage(nguimessage);
                return;
            }
        }
        else if (gameObjName == "nextCaveButton")
        {
            // Each floor change sends SendCaveInfo with a server floor code that differs from the
            // local Floor. Myhunt maps local floors 1, 2 and 3 to 1, 3 and 5; Darkhunt maps 1 and
            // 2 to 2 and 4; Frihunt maps 1, 2 and 3 to -1, -2 and -3.
            switch (this.cavectrl.GetCurrentCaveBattleType())
            {
                case BattleType.Myhunt:
                    if (this.cavectrl.Floor == 1)
                    {
                        // Leaving Myhunt floor 1 requires player level 54 or more; below that, a
                        // low sound plays, an error banner is shown and nothing else changes.
                        if (GameManager.GetInstance().PlayerManager.playerInfo.level < 54)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_low");
                            string languageByName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_tips_035");
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(languageByName);
                            return;
                        }
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        this.DestoryMonster();
                        // Server floor 3 is requested and the local Floor is set to 2 straight
                        // away, before any response arrives.
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 3, 46, 2);
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_03") as Texture2D);
                        this.LeftButton.SetActive(true);
                        this.LastButton.SetActive(false);
                        this.NextButton.SetActive(false);
                        return;
                    }
                    else if (this.cavectrl.Floor == 2)
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        this.DestoryMonster();
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 5, 79, 3);
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_03") as Texture2D);
                        // Local floor 3 is the highest Myhunt floor reached here, so the Right
                        // button is hidden.
                        this.RigthButton.SetActive(false);
                        this.LeftButton.SetActive(true);
                        this.LastButton.SetActive(false);
                        this.NextButton.SetActive(false);
                        return;
                    }
                    break;
                case BattleType.Frihunt:
                    if (this.cavectrl.Floor == 1)
                    {
                        // The same level-54 check gates the step from Frihunt floor 1 to floor 2.
                        if (GameManager.GetInstance().PlayerManager.playerInfo.level < 54)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_low");
                            string languageByName2 = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_tips_035");
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(languageByName2);
                            return;
                        }
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        this.DestoryMonster();
                        Debug.Log("进入好友洞时好友ID" + this.cavectrl.Getplayerid());
                        // When a friend's cave is being viewed, CaveManager's current player and
                        // level are set first. The callback handed to SendCaveInfo then puts the
                        // friend's info in the title bar and hides the currency roots. For the
                        // player's own cave, the request goes out with no callback.
                        if (this.cavectrl.Getplayerid() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
                        {
                            // friendindex must be a valid index into friendslist here, because it
                            // is read both now and inside the callback.
                            GameManager.GetInstance().CaveManager.currentCavePlayerId = this.friendslist[this.cavectrl.friendindex].id;
                            GameManager.GetInstance().CaveManager.currentCaveLevel = -2;
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.friendslist[this.cavectrl.friendindex].id, -2, delegate
                            {
                                Debug.Log("id   " + this.friendslist[this.cavectrl.friendindex].id);
                                this.titlewin.InitFriendBaseInfo(this.friendslist[this.cavectrl.friendindex]);
                                this.titlewin.GoldRoot.SetActive(false);
                                this.titlewin.RMBRoot.SetActive(false);
                                this.titlewin.ExpRoot.SetActive(false);
                                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                            }, null);
                        }
                        else
                        {
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.cavectrl.Getplayerid(), -2, null, null);
                        }
                        // Frihunt sets Floor directly rather than through RequestFloorData,
                        // because the friend branch needs its own callback.
                        this.cavectrl.Floor = 2;
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_03") as Texture2D);
                        this.LeftButton.SetActive(true);
                        return;
                    }
                    else if (this.cavectrl.Floor == 2)
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        this.DestoryMonster();
                        if (this.cavectrl.Getplayerid() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
                        {
                            GameManager.GetInstance().CaveManager.currentCavePlayerId = this.friendslist[this.cavectrl.friendindex].id;
                            GameManager.GetInstance().CaveManager.currentCaveLevel = -3;
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.friendslist[this.cavectrl.friendindex].id, -3, delegate
                            {
                                Debug.Log("id   " + this.friendslist[this.cavectrl.friendindex].id);
                                this.titlewin.InitFriendBaseInfo(this.friendslist[this.cavectrl.friendindex]);
                                this.titlewin.GoldRoot.SetActive(false);
                                this.titlewin.RMBRoot.SetActive(false);
                                this.titlewin.ExpRoot.SetActive(false);
                                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                            }, null);
                        }
                        else
                        {
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.cavectrl.Getplayerid(), -3, null, null);
                        }
                        this.cavectrl.Floor = 3;
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_03") as Texture2D);
                        this.RigthButton.SetActive(false);
                        this.LeftButton.SetActive(true);
                        return;
                    }
                    break;
                case BattleType.Darkhunt:
                    if (this.cavectrl.Floor == 1)
                    {
                        Debug.LogError(this.cavectrl.Floor);
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        this.DestoryMonster();
                        // Darkhunt floor 1 goes to server floor 4 and local Floor 2, the last
                        // Darkhunt floor, so Right is hidden.
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 4, 58, 2);
                        this.LeftButton.SetActive(true);
                        this.RigthButton.SetActive(false);
                        return;
                    }
                    break;
                default:
                    return;
            }
        }
        else if (gameObjName == "ButtonLastLayer")
        {
            // The sound plays on every ButtonLastLayer click, even when no branch below matches
            // the current floor.
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            switch (this.cavectrl.GetCurrentCaveBattleType())
            {
                case BattleType.Myhunt:
                    // Myhunt floor 3 returns to server floor 3 and local floor 2 and shows Right
                    // again. Floor 2 returns to server floor 1 and local floor 1, with the floor-1
                    // background and Left hidden.
                    if (this.cavectrl.Floor == 3)
                    {
                        this.DestoryMonster();
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 3, 46, 2);
                        this.RigthButton.SetActive(true);
                        return;
                    }
                    else if (this.cavectrl.Floor == 2)
                    {
                        this.DestoryMonster();
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 1, 13, 1);
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_02") as Texture2D);
                        this.LeftButton.SetActive(false);
                        return;
                    }
                    break;
                case BattleType.Frihunt:
                    // Frihunt steps down by sending -2 or -1 and shows all four navigation buttons
                    // again. This callback also turns off the player icon's collider.
                    if (this.cavectrl.Floor == 3)
                    {
                        this.DestoryMonster();
                        if (this.cavectrl.Getplayerid() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
                        {
                            GameManager.GetInstance().CaveManager.currentCavePlayerId = this.friendslist[this.cavectrl.friendindex].id;
                            GameManager.GetInstance().CaveManager.currentCaveLevel = -2;
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.friendslist[this.cavectrl.friendindex].id, -2, delegate
                            {
                                Debug.Log("id   " + this.friendslist[this.cavectrl.friendindex].id);
                                this.titlewin.InitFriendBaseInfo(this.friendslist[this.cavectrl.friendindex]);
                                this.titlewin.GoldRoot.SetActive(false);
                                this.titlewin.RMBRoot.SetActive(false);
                                this.titlewin.ExpRoot.SetActive(false);
                                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                                this.titlewin.PlayerIcon.GetComponent<BoxCollider>().enabled = false;
                            }, null);
                        }
                        else
                        {
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.cavectrl.Getplayerid(), -2, null, null);
                        }
                        this.cavectrl.Floor = 2;
                        this.RigthButton.SetActive(true);
                        this.LeftButton.SetActive(true);
                        this.LastButton.SetActive(true);
                        this.NextButton.SetActive(true);
                        return;
                    }
                    else if (this.cavectrl.Floor == 2)
                    {
                        this.DestoryMonster();
                        this.BG.mainTexture = (ResourceManager.LoadResource("PVZ/Texture/BackGround/backGround_02") as Texture2D);
                        if (this.cavectrl.Getplayerid() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
                        {
                            GameManager.GetInstance().CaveManager.currentCavePlayerId = this.friendslist[this.cavectrl.friendindex].id;
                            GameManager.GetInstance().CaveManager.currentCaveLevel = -1;
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.friendslist[this.cavectrl.friendindex].id, -1, delegate
                            {
                                Debug.Log("id   " + this.friendslist[this.cavectrl.friendindex].id);
                                this.titlewin.InitFriendBaseInfo(this.friendslist[this.cavectrl.friendindex]);
                                this.titlewin.GoldRoot.SetActive(false);
                                this.titlewin.RMBRoot.SetActive(false);
                                this.titlewin.ExpRoot.SetActive(false);
                                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                                this.titlewin.PlayerIcon.GetComponent<BoxCollider>().enabled = false;
                            }, null);
                        }
                        else
                        {
                            GameManager.GetInstance().CaveManager.SendCaveInfo(this.cavectrl.Getplayerid(), -1, null, null);
                        }
                        this.cavectrl.Floor = 1;
                        this.LeftButton.SetActive(false);
                        this.RigthButton.SetActive(true);
                        this.LastButton.SetActive(true);
                        this.NextButton.SetActive(true);
                        return;
                    }
                    break;
                case BattleType.Darkhunt:
                    // Darkhunt floor 2 returns to server floor 2 and local floor 1. This branch
                    // breaks out of the switch instead of returning, which ends the method the
                    // same way.
                    if (this.cavectrl.Floor == 2)
                    {
                        this.DestoryMonster();
                        this.RequestFloorData(this.cavectrl.Getplayerid(), 2, 25, 1);
                        this.LeftButton.SetActive(false);
                        this.RigthButton.SetActive(true);
                    }
                    break;
                default:
                    return;
            }
        }
        else if (gameObjName == "next_button")
        {
            // Moves to the next friend unless friendindex is already the last index. For example,
            // with 3 friends and friendindex 2, 3 equals 2 + 1, so nothing happens; from -1, the
            // own cave, it moves to friend 0.
            if (this.friendslist.Count != this.cavectrl.friendindex + 1)
            {
                // caveInfoLocal is cleared before the switch, so the previous owner's cave data
                // isn't carried over.
                this.cavectrl.caveInfoLocal = null;
                this.cavectrl.friendindex++;
                this.ChooseFriendHandle();
                return;
            }
        }
        else if (gameObjName == "previous_button")
        {
            Debug.Log("Click friendindex is  " + this.cavectrl.friendindex);
            // Stepping back from friend 0 reaches -1, which ChooseFriendHandle treats as the
            // player's own cave.
            if (this.cavectrl.friendindex >= 0)
            {
                this.cavectrl.caveInfoLocal = null;
                this.cavectrl.friendindex--;
                this.ChooseFriendHandle();
            }
            else if (this.cavectrl.friendindex == 0)
            {
                this.cavectrl.friendindex--;
                this.ChooseFriendHandle();
                return;
            }
        }
    }

    /// <summary>
    /// Reloads the cave view for the owner chosen by cavectrl.friendindex: it clears the slots,
    /// sets the controller's player id, and requests that owner's cave at cavectrl.caveLevel. A
    /// non-negative index loads friendslist[index], and its callback shows the friend in the title
    /// bar with the currency roots and player icon disabled. An index of -1 loads the player's own
    /// cave and restores them. An index below -1 sets the own ID but sends no request.
    /// </summary>
    public void ChooseFriendHandle()
    {
        this.DestoryMonster();
        TitleWindowControl ctrl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
        // titlewin is fetched from TitleWindowControl when not yet set, because the callbacks
        // below write into it.
        if (this.titlewin == null)
        {
            this.titlewin = ctrl.titlewin;
        }
        if (this.cavectrl.friendindex < 0)
        {
            Debug.Log("设置自己的ID" + this.cavectrl.Getplayerid());
            this.cavectrl.Setplayerid(GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
        }
        else if (this.cavectrl.friendindex >= 0)
        {
            Debug.Log("设置好友后的ID" + this.cavectrl.Getplayerid());
            this.cavectrl.Setplayerid(this.friendslist[this.cavectrl.friendindex].id);
        }
        if (this.cavectrl.friendindex >= 0)
        {
            GameManager.GetInstance().CaveManager.SendCaveInfo(this.friendslist[this.cavectrl.friendindex].id, this.cavectrl.caveLevel, delegate
            {
                this.titlewin.InitFriendBaseInfo(this.friendslist[this.cavectrl.friendindex]);
                this.titlewin.GoldRoot.SetActive(false);
                this.titlewin.RMBRoot.SetActive(false);
                this.titlewin.ExpRoot.SetActive(false);
                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
                this.titlewin.PlayerIcon.GetComponent<BoxCollider>().enabled = false;
            }, null);
            return;
        }
        if (this.cavectrl.friendindex < 0 && this.cavectrl.friendindex == -1)
        {
            GameManager.GetInstance().CaveManager.SendCaveInfo(GameManager.GetInstance().PlayerManager.playerInfo.player_ID, this.cavectrl.caveLevel, delegate
            {
                this.titlewin.GoldRoot.SetActive(true);
                this.titlewin.RMBRoot.SetActive(true);
                this.titlewin.ExpRoot.SetActive(true);
                this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = true;
                this.titlewin.PlayerIcon.GetComponent<BoxCollider>().enabled = true;
                this.titlewin.InitTitleWindow(ctrl, ChallengeTimesType.HuntingGrounds, GameManager.GetInstance().PlayerManager.playerInfo.hunt_count, null);
            }, null);
        }
    }

    /// <summary>
    /// Restores the friend-mode title bar after a battle. It looks up the CaveCtrl control and
    /// shows its friendslist entry at its friendindex, hides the currency roots, disables the VIP
    /// and player-icon colliders, and tints the player icon's first child sprite white. It reads
    /// caveCtrl.friendslist rather than this window's list, and friendindex must be a valid index
    /// into it.
    /// </summary>
    public void QuitBattleGoToFriendCave()
    {
        Debug.Log(" Handle QuitBattleGoToFriendCave");
        TitleWindowControl titleWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TitleWindowControl") as TitleWindowControl;
        if (this.titlewin == null)
        {
            this.titlewin = titleWindowControl.titlewin;
        }
        if (this.titlewin == null)
        {
            Debug.Log("titlewin is null ");
        }
        CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
        Debug.Log("friendindex  " + caveCtrl.friendindex);
        Debug.Log("ctrl1.friendslist friendindex " + caveCtrl.friendslist[caveCtrl.friendindex].id);
        this.titlewin.InitFriendBaseInfo(caveCtrl.friendslist[caveCtrl.friendindex]);
        this.titlewin.GoldRoot.SetActive(false);
        this.titlewin.RMBRoot.SetActive(false);
        this.titlewin.ExpRoot.SetActive(false);
        this.titlewin.OpenVIpGameObj.GetComponent<BoxCollider>().enabled = false;
        this.titlewin.PlayerIcon.GetComponent<BoxCollider>().enabled = false;
        this.titlewin.PlayerIcon.transform.GetChild(0).GetComponent<UISlicedSprite>().color = Color.white;
    }

    /// <summary>
    /// Sends the cave request for serverfloor with no callbacks and then sets the local Floor, so
    /// Floor changes before any response is handled. The two values differ; for example, Myhunt
    /// sends 5 for local floor 3.
    /// </summary>
    public void RequestFloorData(int playerid, int serverfloor, int caveid, int Localfloor)
    {
        GameManager.GetInstance().CaveManager.SendCaveInfo(playerid, serverfloor, null, null);
        this.cavectrl.Floor = Localfloor;
    }

    /// <summary>
    /// Parent of the Cave1..Cave12 slots that receive cave buttons and monster models;
    /// DestoryMonster and MyHuntInit both find the slots under it by name.
    /// </summary>
    public GameObject monsterList_root;

    public GameObject LastButton;

    public GameObject NextButton;

    public GameObject LeftButton;

    public GameObject RigthButton;

    public GameObject BackButton;

    /// <summary>
    /// Set by CaveWindowInit; it holds the Floor, friendindex, viewed player id and caveInfoLocal
    /// that every floor and friend change here reads and writes.
    /// </summary>
    private CaveCtrl cavectrl;

    public UITexture BG;

    /// <summary>
    /// Friends to browse, indexed by cavectrl.friendindex from 0 to Count - 1; an index of -1
    /// stands for the player's own cave.
    /// </summary>
    public List<FriendInfo> friendslist;

    /// <summary>
    /// Fetched lazily from TitleWindowControl; the SendCaveInfo callbacks write the friend's or the
    /// player's own info into it.
    /// </summary>
    public TitleWindow titlewin;

    /// <summary>
    /// Scratch positions for Darkhunt slots Cave4..Cave9, refilled on each MyHuntInit call.
    /// </summary>
    private Vector3[] vector = new Vector3[6];

    /// <summary>
    /// Scratch positions for Cave1..Cave12 on floors 2 and 3 outside Darkhunt, refilled on each
    /// MyHuntInit call.
    /// </summary>
    private Vector3[] twoandthree = new Vector3[12];
}
