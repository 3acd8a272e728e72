/*
 * Shows the account bill, easing the displayed number toward the live value each frame and
 * shortening large values with K or M.
 */
using UnityEngine;
using CibaEvents;
using UnityEngine.UI;

public class VSBillPanel: MonoBehaviour
{
    public Text textValue;
    private CibaGradientNumber _gn = new CibaGradientNumber(0, 25, 0.40f);

    void Start()
    {
        _gn.Init(VSWorldData.account.bill);
    }

    // Update is called once per frame
    void Update()
    {
        _gn.Set(VSWorldData.account.bill);
        int value = Mathf.RoundToInt(_gn.Get());
        if (value > 10000000)
        {
            // Integer division truncates: 25,999,999 shows as 25M, 15,600 as 15K, and exactly
            // 10,000 is shown in full.
            textValue.text = (value / 1000000).ToString("f0") + "M";
        } else if (value > 10000)
        {
            textValue.text = (value / 1000).ToString("f0") + "K";
        } else
        {
            textValue.text = value.ToString();
        }
        // Unscaled time keeps the count moving even while the game's time scale is 0.
        _gn.Update(Time.unscaledDeltaTime);
    }
}
