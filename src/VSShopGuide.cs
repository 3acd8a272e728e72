/*
 * Switches among four shop tabs from one script that reads its own GameObject name on click. The
 * matching name (Recommend, BuyBill, Gift or Other) activates that tab's panel and highlight,
 * deactivates the other three, and sets the tab's icon to full alpha while fading the rest to 0.2.
 * Start marks the first tab as selected visually but leaves panel visibility as the scene set it.
 * Each selection sets all twelve objects explicitly, so the result does not depend on the previous
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSShopGuide : MonoBehaviour
{
    private Button guide;
    public GameObject panel1;
    public GameObject panel2;
    public GameObject panel3;
    public GameObject panel4;
    public GameObject highLight1;
    public GameObject highLight2;
    public GameObject highLight3;
    public GameObject highLight4;
    /// <summary>
    /// Icon alpha shows the selection: 1 for the selected tab and 0.2 for the others.
    /// </summary>
    public Image icon1;
    public Image icon2;
    public Image icon3;
    public Image icon4;
    private void Awake()
    {
        this.guide = base.GetComponent<Button>();
    }
    /// <summary>
    /// Sets only highlights and icons to the Recommend state; panels keep their scene state until a
    /// click.
    /// </summary>
    private void Start()
    {
        this.highLight1.SetActive(true);
        this.highLight2.SetActive(false);
        this.highLight3.SetActive(false);
        this.highLight4.SetActive(false);
        this.icon1.color = new Color(1f, 1f, 1f, 1f);
        this.icon2.color = new Color(1f, 1f, 1f, 0.2f);
        this.icon3.color = new Color(1f, 1f, 1f, 0.2f);
        this.icon4.color = new Color(1f, 1f, 1f, 0.2f);
    }
    /// <summary>
    /// A GameObject name that matches none of the four tabs changes nothing.
    /// </summary>
    public void OnClick()
    {
        string name = base.name;
        // Each branch activates exactly one panel and one highlight and gives only the matching
        // icon alpha 1. Adding a tab means adding a line for the new panel, highlight and icon to
        // every branch as well as a new branch.
        if (name == "Recommend")
        {
            this.panel1.SetActive(true);
            this.panel2.SetActive(false);
            this.panel3.SetActive(false);
            this.panel4.SetActive(false);
            this.highLight1.SetActive(true);
            this.highLight2.SetActive(false);
            this.highLight3.SetActive(false);
            this.highLight4.SetActive(false);
            this.icon1.color = new Color(1f, 1f, 1f, 1f);
            this.icon2.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon3.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon4.color = new Color(1f, 1f, 1f, 0.2f);
            return;
        }
        // BuyBill selects the second panel, highlight and icon.
        if (name == "BuyBill")
        {
            this.panel1.SetActive(false);
            this.panel2.SetActive(true);
            this.panel3.SetActive(false);
            this.panel4.SetActive(false);
            this.highLight1.SetActive(false);
            this.highLight2.SetActive(true);
            this.highLight3.SetActive(false);
            this.highLight4.SetActive(false);
            this.icon1.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon2.color = new Color(1f, 1f, 1f, 1f);
            this.icon3.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon4.color = new Color(1f, 1f, 1f, 0.2f);
            return;
        }
        // Gift selects the third set.
        if (name == "Gift")
        {
            this.panel1.SetActive(false);
            this.panel2.SetActive(false);
            this.panel3.SetActive(true);
            this.panel4.SetActive(false);
            this.highLight1.SetActive(false);
            this.highLight2.SetActive(false);
            this.highLight3.SetActive(true);
            this.highLight4.SetActive(false);
            this.icon1.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon2.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon3.color = new Color(1f, 1f, 1f, 1f);
            this.icon4.color = new Color(1f, 1f, 1f, 0.2f);
            return;
        }
        // Other selects the fourth set.
        if (name == "Other")
        {
            this.panel1.SetActive(false);
            this.panel2.SetActive(false);
            this.panel3.SetActive(false);
            this.panel4.SetActive(true);
            this.highLight1.SetActive(false);
            this.highLight2.SetActive(false);
            this.highLight3.SetActive(false);
            this.highLight4.SetActive(true);
            this.icon1.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon2.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon3.color = new Color(1f, 1f, 1f, 0.2f);
            this.icon4.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
