using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story box: it shows one story text from the language's Core texts.
/// </summary>
public class VSMsgBoxStory : MonoBehaviour
{
    public Text textStory;

    public void Init(string storyName)
    {
        textStory.text = CibaLocalization.GetCore("Story", storyName);
    }
}
