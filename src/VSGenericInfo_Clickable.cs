using UnityEngine;

/// <summary>
/// Marks an info view that takes touches itself, so a touch on it does not close the info popup.
/// </summary>
public class VSGenericInfo_Clickable : MonoBehaviour
{
}
