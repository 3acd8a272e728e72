/*
 * Kinds of shop entry, ways an item is paid, and account balances.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum ShopType
{
    Bill,
    Chest,
    Gift,
    Other,
    Item,
}

public enum CostType
{
    Bill, 
    Money,
    IAP,
    IAPConsume,
    VideoReward,//视频奖励
}

public enum AccountType
{
    Money, 
    Bill, 
    ProductPoint,
}
