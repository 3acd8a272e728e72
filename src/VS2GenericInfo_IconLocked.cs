/*
 * Shows the type-based icon only for items outside the fleet, and hides the image for empty
 * sources and for fleet items. It does the reverse of the source icon, so the two images are never
 * shown at the same time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_IconLocked : MonoBehaviour {
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            // The image is enabled here and then disabled again below for fleet items, so only the
            // not-in-fleet path keeps it on.
            GetComponent<Image>().enabled = true;
            if (!source.isInFleet)
            {
                if (source.type == VS2GenericSource.GenericType.Unit)
                {
                    string str = "GUI/UnitIcon/" + source.name;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }
                else if (source.type == VS2GenericSource.GenericType.Turret)
                {
                    string str = "GUI/TurretIcon/" + source.name;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }
                else if (source.type == VS2GenericSource.GenericType.BaseSkill)
                {
                    string str = "GUI/SkillIcon/" + source.name;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }
                else if (source.type == VS2GenericSource.GenericType.Base)
                {
                    string str = "GUI/UnitIcon/" + source.name;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }
                else if (source.type == VS2GenericSource.GenericType.CustomUnit)
                {
                    // CustomUnit icons are named after source.unit.unitName, not source.name.
                    string str = "GUI/CustomUnitIcon/" + source.unit.unitName;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }
                // A failed load leaves the sprite null, so Unknown stands in for any missing icon.
                if (GetComponent<Image>().sprite == null)
                {
                    GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown"); 
                }
            }
            else
            {
                GetComponent<Image>().enabled = false;
            }
        }
    }
}
