/*
 * A plain record of seven public integer fields, with no methods.
 */
using UnityEngine;

public class JewelMineZombiesInfo
{
    public int isSpecial;
    public int direction;
    public int maxHp;
    public int hp;
    public int id;
    public int picid;
    public int pos;
}
