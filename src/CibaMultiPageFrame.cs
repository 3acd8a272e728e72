using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame of pages with one tab each: a tab's click shows its page and hides the others, and the
/// chosen tab is shown off. The frame opens on currentSelect by clicking that tab, so whatever
/// else the tab does runs too.
/// </summary>
public class CibaMultiPageFrame : MonoBehaviour
{
    public GameObject[] pages;
    public Button[] tabs;

    int _select;

    protected virtual int currentSelect
    {
        get { return _select; }
        set { _select = value; }
    }

    protected virtual void Start()
    {
        tabs[currentSelect].onClick.Invoke();
    }

    public void OnClickTab(int index)
    {
        currentSelect = index;
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == index);
            tabs[i].interactable = i != index;
        }
    }
}
