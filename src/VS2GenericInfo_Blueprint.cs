/*
 * Shows blueprint information for Unit, BaseSkill and Turret sources. An item in the fleet shows
 * its blueprint count. An item outside the fleet shows its research progress, green when the
 * research is ready and red when it is not. Any other type clears the text and hides the optional
 * icon. The Text is cached in Awake, so MC_Show relies on Awake having run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_Blueprint : MonoBehaviour {
    public bool showLabel;
    public GameObject iconLabel;
    private Text textName;
    void Awake()
    {
        textName = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == VS2GenericSource.GenericType.Unit || source.type == VS2GenericSource.GenericType.BaseSkill || source.type == VS2GenericSource.GenericType.Turret)
        {
            if (source.isInFleet)
            {
                int num = source.blueprintCount;
                if (showLabel)
                {
                    textName.text = CibaLocalization.Get("Blueprint") + " " + num; 
                }
                else
                {
                    textName.text = num.ToString();
                }
                if (iconLabel != null)
                {
                    iconLabel.SetActive(true);
                }
            }
            else
            {
                // The label, if wanted, is put in front of the colored tag, so only the progress
                // value itself takes the color.
                string text = string.Empty;
                bool flag = VSWorldData.reserach.IsResearchReady(source.name);
                if (showLabel)
                {
                    text += CibaLocalization.Get("Blueprint") + " ";
                }
                if (flag)
                {
                    text = text + "<color=#00FF00FF>" + VSWorldData.reserach.GetResearchProgress(source.name) + "</color>";
                }
                else
                {
                    text = text + "<color=#FF0000FF>" + VSWorldData.reserach.GetResearchProgress(source.name) + "</color>";
                }
                textName.text = text;
                if (iconLabel != null)
                {
                    iconLabel.SetActive(true);
                }
            }
        }
        else
        {
            // iconLabel is optional, and each branch checks it for null before toggling it.
            if (iconLabel != null)
            {
                iconLabel.SetActive(false);
            }
            textName.text = string.Empty;
        }
    }
}
