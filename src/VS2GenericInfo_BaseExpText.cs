/*
 * For a source of type Base, fills the Text with the base experience level text from world data,
 * optionally after the localized label; any other type clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseExpText : MonoBehaviour {
    public bool showLabel;
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.Base)
        {
            if (showLabel)
            {
                GetComponent<Text>().text = CibaLocalization.Get("BaseExperience") + " " + VSWorldData.exp.GetBaseExpLevelText();
            }
            else
            {
                GetComponent<Text>().text = VSWorldData.exp.GetBaseExpLevelText();
            }
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }
}
