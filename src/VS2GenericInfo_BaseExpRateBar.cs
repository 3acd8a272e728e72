/*
 * On a broadcast whose source is of the Base type, fills the attached Image with the base
 * experience level rate; other types leave it unchanged.
 */
using UnityEngine;
using CibaEvents;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_BaseExpRateBar: MonoBehaviour
{
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.Base)
        {
            GetComponent<Image>().fillAmount = VSWorldData.exp.GetBaseExpLevelRate();
        }
    }


}
