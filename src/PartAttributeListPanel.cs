/*
 * Fills a vertical layout with one text row per info line of a part, and then resizes the panel to
 * the summed height of the rows. The lines gathered from the part's components come first, in a
 * light cyan, followed by its attribute lines in green. Init must run before Show so that the
 * layout spacing is known.
 */
using UnityEngine;
using UnityEngine.UI;

// 构造一个信息列表
// 初始化构造部件信息面板，显示部件的信息文本和属性
public class PartAttributeListPanel : MonoBehaviour
{
    public GameObject prefabPartAttributeItem;

    private PartInfoText partInfoText = new PartInfoText();

    private float height = 0;
    private float space;

    private void Awake()
    {
        for(int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    public float Init()
    {
        space = GetComponent<VerticalLayoutGroup>().spacing;
        float viewHeight = (transform as RectTransform).rect.height;

        return viewHeight;
    }

    public float Show(Part part)
    {
        for(int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        height = 0;

        partInfoText.textList.Clear();
        // Components without an MC_WriteInfoText handler are skipped, since no receiver is
        // required.
        part.SendMessage("MC_WriteInfoText", partInfoText, SendMessageOptions.DontRequireReceiver);
        _CreateInfoItem(new Color(168/255.0f, 250/255.0f, 253/255.0f));

        partInfoText.textList.Clear();
        part.charList.ToInfoText(partInfoText.textList);
        _CreateInfoItem(Color.green);

        RectTransform rt = transform as RectTransform;
        // Keeps the top edge fixed and moves the bottom edge down by the total height.
        rt.offsetMin = new Vector2(rt.offsetMin.x, rt.offsetMax.y - height);

        return height;
    }

    private void _CreateInfoItem(Color color)
    {
        foreach(string text in partInfoText.textList)
        {
            GameObject go = (GameObject)Instantiate(prefabPartAttributeItem);
            go.transform.SetParent(transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = prefabPartAttributeItem.name;
            go.GetComponent<Text>().color = color;
            go.GetComponent<Text>().text = text;

            // Running the size fitter now gives each row its real height before that height is
            // summed.
            go.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            go.GetComponent<ContentSizeFitter>().SetLayoutVertical();

            // Each row adds its height plus one spacing, so two 20-unit rows with a spacing of 5
            // give 50.
            height += (go.transform as RectTransform).rect.height;
            height += space;
        }
    }
}
