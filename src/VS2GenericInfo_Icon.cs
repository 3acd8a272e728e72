/*
 * Picks the sprite for a source icon. An empty source shows the common None icon. A fleet item
 * loads its icon from a Resources folder chosen by its type. An item outside the fleet has its
 * image hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_Icon : MonoBehaviour {
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            GetComponent<Image>().enabled = true;
            string str = "GUI/CommonIcon/None";
            GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
        }
        else
        {
            if (source.isInFleet)
            {
                GetComponent<Image>().enabled = true;
                // Base shares the unit icon folder, and CustomUnit is looked up by the unit's
                // unitName instead of the source name.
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
                    string str = "GUI/CustomUnitIcon/" + source.unit.unitName;
                    GetComponent<Image>().sprite = Resources.Load<Sprite>(str);
                }

                // Resources.Load returns null when no sprite exists at the path, so a missing icon
                // falls back to Unknown. An unlisted type keeps the previous sprite unless that
                // sprite is null.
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
