/// <summary>
/// Four CibaPerfBool options, each under its own key; Load gives them their defaults, off for the
/// HP bar and chest-animation skip, on for sound and high-quality effects.
/// </summary>
internal class VSOption
{
    public static CibaPerfBool battleShowHpBar = new CibaPerfBool("VSOption_battleShowHpBar");
    public static CibaPerfBool skipChestAnim = new CibaPerfBool("VSOption_skipChestAnim");
    public static CibaPerfBool soundEnable = new CibaPerfBool("VSOption_soundEnable");
    public static CibaPerfBool highQualityFx = new CibaPerfBool("VSOption_highQualityFx");


    static public void Load()
    {
        battleShowHpBar.Load(false);
        skipChestAnim.Load(false);
        soundEnable.Load(true);
        highQualityFx.Load(true);
    }
}
