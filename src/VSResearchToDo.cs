/*
 * Badge on the fleet menu that lights up when research is ready. OnEnable or MC_Renew only sets a
 * flag, and the next Update checks readiness once and then clears it. When research is ready, the
 * badge shows its image and a spinning first child and tints the light and text yellow. Otherwise
 * it hides them and restores the colours saved in Awake.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//舰队界面主菜单上的科技界面角标功能实现
//当有科技开启后激活渐变闪烁
public class VSResearchToDo : MonoBehaviour
{
    //用来刷新自己是否显示
    bool renew = false;

    //显示激活时的背景亮光，暂时未实际使用
    public Image light;
    //功能显示文字
    public Text text;

    //是否实际使用，整体系统未实际使用，在fleet界面功能做了开关处理
    public bool useType = false;
    //使用才会用到的参数，具体功能显示
    public GenericType type;
    public DefenceType unitType;

    /// <summary>
    /// Saved in Awake so the else branch of Update can restore them after a yellow tint.
    /// </summary>
    Color _colorOldLight;
    Color _colorOldText;
    void Awake()
    {
        if (text != null) _colorOldText = text.color;
        if (light != null) _colorOldLight = light.color;
    }

    void OnEnable()
    {
        renew = true;
    }

    public void MC_Renew()
    {
        renew = true;
    }

    void Update()
    {
        if (renew)
        {
            // && binds tighter than ||, so this reads: no type filter and any research ready, or a
            // type filter and research ready for that type and defence type.
            if ((!useType && VSWorldData.reserach.HasReady()) || useType && VSWorldData.reserach.HasReady(type, unitType))
            {
                GetComponent<Image>().enabled = true;
                transform.GetChild(0).gameObject.SetActive(true);
                // The rotation starts only when no tween is running on the child, so repeated
                // renews do not stack spins.
                if (iTween.Count(transform.GetChild(0).gameObject) == 0)
                {
                    //旋转季点
                    iTween.RotateAdd(transform.GetChild(0).gameObject, iTween.Hash("z", 360, "time", 4.0f, "looptype", iTween.LoopType.loop, "space", Space.Self, "ignoretimescale", true, "easetype", iTween.EaseType.linear));


                }
                if (light != null) light.color = Color.yellow;
                // Multiplying by 0.9 also scales alpha, so the text becomes slightly dimmer and
                // slightly translucent.
                if (text != null) text.color = Color.yellow * 0.9f;

            }
            else//为false的情况
            {
                GetComponent<Image>().enabled = false;
                transform.GetChild(0).gameObject.SetActive(false);
                if (light != null) light.color = _colorOldLight;
                if (text != null) text.color = _colorOldText;

            }

            // Clearing the flag limits the readiness check to once per enable or MC_Renew, not
            // once per frame.
            renew = false;
        }

    }

}
