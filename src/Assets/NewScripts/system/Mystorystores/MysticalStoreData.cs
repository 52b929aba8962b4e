/*
 * LitJson targets for the mystery store responses: fetch and refresh share the goods list, timer,
 * open flag and refresh cost fields, while a purchase returns only a status.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class MysticalStoreData 
{
    public int status;
    public List<MysteryGoodsInfo> goods;
    public int rtime;
    public int is_open;
    public int refrsh_cost;
}

public class MysteryGoodsInfo 
{
    public int id;
    public int amount;
}

public class MysticalStoreBuyGoods
{
    public int status;
}

public class MysticalStoreRefreshGoods
{
    public int status;
    public List<MysteryGoodsInfo> goods;
    public int rtime;
    public int is_open;
    public int refrsh_cost;
}
