/*
 * A button that flips the stored health-bar display option on each click, plays a click sound, and
 * restyles its children to match the new value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the health-bar option (VSOption, which the bars read) and dims its own children to 0.3
/// alpha while the option is off.
/// </summary>
class VS2BattleShowHpBarButton : MonoBehaviour
{
    public Text textDesc;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);

        // This is applied at start too, so the button matches the option's saved state before any
        // click.
        float alpha = VSOption.battleShowHpBar ? 1.0f : 0.3f;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Only direct children named exactly "Image" or "Text" are faded, and other children
            // keep their colors.
            if (transform.GetChild(i).name == "Image")
            {
                transform.GetChild(i).GetComponent<Image>().color = CibaColor.Alpha(transform.GetChild(i).GetComponent<Image>().color, alpha);
            }
            else if (transform.GetChild(i).name == "Text")
            {
                transform.GetChild(i).GetComponent<Text>().color = CibaColor.Alpha(transform.GetChild(i).GetComponent<Text>().color, alpha);
            }
        }
    }

    void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        VSOption.battleShowHpBar.val = !VSOption.battleShowHpBar; 
        // The value is read after the flip, so the alpha reflects the new setting.
        float alpha = VSOption.battleShowHpBar ? 1.0f : 0.3f;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Image")
            {
                transform.GetChild(i).GetComponent<Image>().color = CibaColor.Alpha(transform.GetChild(i).GetComponent<Image>().color, alpha);
            }
            else if (transform.GetChild(i).name == "Text")
            {
                transform.GetChild(i).GetComponent<Text>().color = CibaColor.Alpha(transform.GetChild(i).GetComponent<Text>().color, alpha);
            }
        }
    }
}
