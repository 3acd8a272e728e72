/*
 * Writes a source's level into the Text. An empty source clears it. An item outside the fleet
 * shows a red localized Locked text when showLock is set, and nothing otherwise. A fleet item
 * shows either the plain level or levelWithAddInfo, optionally after the localized Level label.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_LevelText : MonoBehaviour {
    public bool showLabel;
    public bool showAddInfo;
    public bool showLock;
    private Text textName;
    /// <summary>
    /// Awake caches the Text, so MC_Show relies on Awake having run.
    /// </summary>
    void Awake()
    {
        textName = GetComponent<Text>();
    }
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            textName.text = string.Empty;
        }
        else
        {
            if (!source.isInFleet)
            {
                if (showLock)
                {
                    textName.text = "<color=#ff0000ff>" + CibaLocalization.GetUI("Locked") + "</color>";
                }
                else
                {
                    textName.text = string.Empty;
                }
            }
            else
            {   
                if (showLabel)
                {
                    if (showAddInfo)
                    {
                        textName.text = CibaLocalization.Get("Level") + " " + source.levelWithAddInfo;
                    }
                    else
                    {
                        textName.text = CibaLocalization.Get("Level") + " " + source.level;
                    }
                }
                else
                {
                    if (showAddInfo)
                    {
                        textName.text = source.levelWithAddInfo;
                    }
                    else
                    {
                        // Appending an empty string turns the level into text, so both display
                        // modes assign a string.
                        textName.text = source.level + string.Empty;
                    }
                }
            }
        }
    }
}
