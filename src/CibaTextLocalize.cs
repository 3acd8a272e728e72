using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text from a UI text by key; Refresh fills the text's {0}, {1}... with the values.
/// </summary>
public class CibaTextLocalize : MonoBehaviour
{
    public string key = string.Empty;

    public void Refresh(params object[] args)
    {
        GetComponent<Text>().text = CibaLocalization.FormatUI(key, args);
    }
}
