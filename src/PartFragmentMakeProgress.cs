/*
 * Plays a short make animation on three fill images, taken from the first three children.
 * `inMaking` is true for the whole run and the caller's callback fires at its end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class PartFragmentMakeProgress : MonoBehaviour
{
    Image imageProgress1;
    Image imageProgress2;
    Image imageProgress3;

    [HideInInspector]
    public bool inMaking;

    void Awake()
    {
        imageProgress1 = transform.GetChild(0).GetComponent<Image>();
        imageProgress2 = transform.GetChild(1).GetComponent<Image>();
        imageProgress3 = transform.GetChild(2).GetComponent<Image>();
    }

    public void StartMake(System.Action action)
    {
        // Kills any earlier run with this id without completing it, so its completion callback
        // never fires.
        DOTween.Kill(this, false);

        gameObject.SetActive(true);

        inMaking = true;
        
        // Runs from -0.5 to 1.1, past the 0–1 fill range, so each bar stays empty briefly and is
        // full before its tween ends. The three durations (0.35, 0.425 and 0.5 s) stagger the
        // bars. SetUpdate(true) makes them ignore the time scale.
        DOVirtual.Float(-0.5f, 1.1f, 0.35f, (f) =>
        {
            imageProgress1.fillAmount = f;
        })
        .SetUpdate(true)
        .SetId(this);

        DOVirtual.Float(-0.5f, 1.1f, 0.425f, (f) =>
        {
            imageProgress2.fillAmount = f;
        })
        .SetUpdate(true)
        .SetId(this);

        // Only this tween, the longest, ends the run.
        DOVirtual.Float(-0.5f, 1.1f, 0.5f, (f) =>
        {
            imageProgress3.fillAmount = f;
        })
        .SetUpdate(true)
        .OnComplete(() =>
        {
            inMaking = false;
            gameObject.SetActive(false);
            action();
        })
        .SetId(this);

    }
}
