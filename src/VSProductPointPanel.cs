/*
 * Shows the account's product points, easing the displayed number toward the live value and
 * shortening large values with K or M.
 */
using UnityEngine;
using CibaEvents;
using UnityEngine.UI;

public class VSProductPointPanel: MonoBehaviour
{
    public Text textValue;
    private CibaGradientNumber _gn = new CibaGradientNumber(0, 25, 0.40f);

    void Start()
    {
        _gn.Init(VSWorldData.account.productPoint);
    }

    // Update is called once per frame
    void Update()
    {
        _gn.Set(VSWorldData.account.productPoint);
        int value = Mathf.RoundToInt(_gn.Get());
        if (value > 10000000)
        {
            // Integer division truncates: 12,345,678 shows as 12M, 54,321 as 54K, and values up to
            // 10,000 appear in full.
            textValue.text = (value/1000000).ToString("f0") + "M";
        } else if (value > 10000)
        {
            textValue.text = (value/1000).ToString("f0") + "K";
        } else
        {
            textValue.text = value.ToString();
        }
        // Advances the easing with unscaled time so it keeps counting while the game is paused.
        _gn.Update(Time.unscaledDeltaTime);
    }
}
