/*
 * Fills one stat row of an assembled-unit info panel. The GameObject's own name picks which stat
 * is shown: HP, move speed, shield, attack, power, or one armor side. That value is written into
 * the row's "Value" child text, and a longer tooltip string is built at the same time. MC_Show is
 * reached by the main panel's broadcast, and OnPointerDown later plays a click sound and pops up
 * the stored tooltip at the pointer. The info field is the only state the two calls share, so a
 * click before any MC_Show shows no popup.
 */
using UnityEngine;
using CibaEvents;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AssembleUnitInfo_CharItem: MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Looked up again on every MC_Show call rather than cached in Awake.
    /// </summary>
    private Text    textValue;
    /// <summary>
    /// Tooltip text built by MC_Show and read by OnPointerDown; empty means the click shows no
    /// popup.
    /// </summary>
    private string  info = string.Empty;

    void Awake()
    {
        
    }

    /// <summary>
    /// A name matching no case leaves both the text and info unchanged from the previous call.
    /// </summary>
    public void MC_Show(AssembleUnit unit)
    {
        textValue = transform.Find("Value").GetComponent<Text>();

        switch (name)
        {
        case "HP":            
            // The cast truncates, so an hp of 123.9 shows as 123.
            textValue.text = ((int)unit.hp).ToString();
            info = unit.mainInfo.ToHpText() + "\n";
            info += unit.mainInfo.ToDefenceText();
            
            break;
        case "MoveSpeed":

            textValue.text      = unit.engine.moveSpeed.ToString();
            info = unit.engine.ToMoveSpeedText();

            break;
        case "ShieldHP":

            // A missing shield, or one at 0 hp or less, shows "0" with no tooltip.
            if (unit.shield != null &&  unit.shield.hp > 0)
            {
                float hp = unit.shield.hp;
                textValue.text = ((int)hp).ToString();
                info = unit.shieldInfo.ToHpText() + "\n";
                info = info + unit.shieldInfo.ToDefenceText() + "\n";
                info += unit.shieldInfo.ToRpsText();
            }
            else
            {

                textValue.text = "0";
                 info = string.Empty;
            }
            
            break;
            
        case "Attack":

            float dps = 0;
            // Sums dps over every Weapon under the root part, e.g. 12.5 + 7.8 = 20.3, which is
            // displayed as 20.
            Weapon[] walist = unit.rootPart.GetComponentsInChildren<Weapon>();
            for (int i = 0; i < walist.Length; ++i)
            {
                dps += walist[i].dps;
            }
            textValue.text = ((int)dps).ToString();
            info = Const.AttributeText("TotalDPS", ((int)dps).ToString());

            break;

        case "Power":
            // The value turns yellow once usage reaches 75% of supply: with a supply of 100, a
            // usage of 74 stays plain and 75 is highlighted.
            if (unit.curPowerUsed < unit.powerSupply * 0.75f)
            {
                textValue.text = unit.curPowerUsed + "/" + unit.powerSupply;
            } else
            {
                textValue.text = "<color=#FFFF00FF>" + unit.curPowerUsed + "</color>" + "/" + unit.powerSupply;
            }
            info = unit.mainInfo.ToPowerSupplyText() + "\n";
            info += Const.AttributeText("PowerUsed", unit.curPowerUsed.ToString());
            
            break;

        case "ArmorLeft":

            bool fleft = false;
            // Only the first part whose sub type is ArmorLeft is used, since break stops the
            // search; the flag marks whether any was found.
            for (int i = 0; i < unit.allParts.Length; ++i)
            {
                if (unit.allParts[i].partSub == PartSub.ArmorLeft)
                {
                    Armor armor = unit.allParts[i].GetComponent<Armor>();

                    textValue.text = armor.armor.ToString();
                    info = CibaLocalization.Get("PartSub",unit.allParts[i].partSub.ToString()) + "\n";
                    info = info + armor.ToArmorText() + "\n";
                    info = info + armor.ToArmorHpText() + "\n";
                    info += armor.ToArmorRpsText();

                    fleft = true;
                    break;
                }
            }
            // With no such armor part the row shows "0" and clears the tooltip so a click pops up
            // nothing.
            if (!fleft)
            {
                textValue.text = "0";
                info = string.Empty;
            }

            break;
        // Same search and fallback as the left armor, for the right side.
        case "ArmorRight":
            bool fright = false;
            for (int i = 0; i < unit.allParts.Length; ++i)
            {
                if (unit.allParts[i].partSub == PartSub.ArmorRight)
                {
                    Armor armor = unit.allParts[i].GetComponent<Armor>();

                    textValue.text = armor.armor.ToString();
                    info = CibaLocalization.Get("PartSub",unit.allParts[i].partSub.ToString()) + "\n";
                    info = info + armor.ToArmorText() + "\n";
                    info = info + armor.ToArmorHpText() + "\n";
                    info += armor.ToArmorRpsText();


                    fright = true;
                    break;
                }
            }
            if (!fright)
            {
                textValue.text = "0";
                info = string.Empty;
            }

            break;
        // Same search and fallback again, for the back armor.
        case "ArmorBack":
            bool fback = false;
            for (int i = 0; i < unit.allParts.Length; ++i)
            {
                if (unit.allParts[i].partSub == PartSub.ArmorBack)
                {
                    Armor armor = unit.allParts[i].GetComponent<Armor>();

                    textValue.text = armor.armor.ToString();
                    info = CibaLocalization.Get("PartSub",unit.allParts[i].partSub.ToString()) + "\n";
                    info = info + armor.ToArmorText() + "\n";
                    info = info + armor.ToArmorHpText() + "\n";
                    info += armor.ToArmorRpsText();

                    fback = true;
                    break;
                }
            }
            if (!fback)
            {
                textValue.text = "0";
                info = string.Empty;
            }


            break;
        }
        
    }

    public void OnPointerDown(PointerEventData data)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        // The click sound plays even when there is no tooltip to show.
        if (info != string.Empty)
        {
            CibaPopupTextWindow.ShowMsg(info, data.position );
        }
    }

 
}
