/*
 * Turns on the first source.star children and turns off the rest, capped at the child count; for
 * example, 3 stars over 5 children shows children 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class VS2GenericInfo_StarPanel : MonoBehaviour {
    public void MC_Show(VSGenericSource source)
    {
        int i = 0;
        for (; i < Mathf.Min(source.star, transform.childCount); ++i)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        for (; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
