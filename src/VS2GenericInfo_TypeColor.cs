/*
 * Tints the image by source type and hides it for empty sources: Unit is cyan, Turret and Base a
 * mid blue, BaseSkill blue and CustomUnit orange. It keeps the last shown source. Because it
 * derives from the clickable base, touches on it do not close the info popup.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_TypeColor : VSGenericInfo_Clickable {
    private VS2GenericSource _source;

    public void MC_Show(VS2GenericSource source)
    {
        _source = source;
        if(source.isEmpty)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            GetComponent<Image>().enabled = true;
            if (source.type == VS2GenericSource.GenericType.Unit)
            {
                GetComponent<Image>().color = new Color(0, 1, 1);
            }
            else if (source.type == VS2GenericSource.GenericType.Turret)
            {
                GetComponent<Image>().color = new Color(0, 0.5f, 1);
            }
            else if (source.type == VS2GenericSource.GenericType.BaseSkill)
            {
                GetComponent<Image>().color = new Color(0, 0, 1);
            }
            else if (source.type == VS2GenericSource.GenericType.Base)
            {
                GetComponent<Image>().color = new Color(0, 0.5f, 1); 
            }
            else if (source.type == VS2GenericSource.GenericType.CustomUnit)
            {
                GetComponent<Image>().color = new Color(1f, 0.5f, 0f); 
            }

            // A missing sprite falls back to the Unknown icon, so the tint has something to color.
            if (GetComponent<Image>().sprite == null)
            {
                GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");
            }
        }
    }
}
