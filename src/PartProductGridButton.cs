/*
 * Grid cell for one production entry. It shows a state icon and colour, the part's icon and its
 * quality colour. While production runs, a fill bar drains against network time. Show binds the
 * entry and the click callback, Refresh re-reads the same entry, and Update redraws the bar every
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartProductGridButton : MonoBehaviour
{
    public Image imageProgress;
    public Image imagePartIcon;
    public Image imageQuality;
    public Image imageState;

    public Sprite[] spriteState;
    public Color[] colorState;

    /// <summary>
    /// Null until Show, and OnClick does nothing while it is null.
    /// </summary>
    Action<PartProductGridButton> _onClick;

    public PartProductItem product;

    DateTime _endTime;
    float _duration;

    public void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Refresh()
    {
        _SetState();
    }

    public void Show(PartProductItem product,Action<PartProductGridButton> onClick)
    {
        _onClick = onClick;
        this.product = product;
        _SetState();
    }

    public void OnClick()
    {
        if (_onClick != null)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
            _onClick(this);
        }
    }

    void Update()
    {
        _UpdateProgress();
    }

    protected void _SetState()
    {
        // The state, cast to int, indexes both arrays. Values below 0 are clamped to the first
        // entry, so each array needs one entry per non-negative state.
        imageState.sprite = spriteState[Mathf.Max(0,(int)product.state)];
        imageState.color = colorState[Mathf.Max(0, (int)product.state)];

        var data = product.design.partData;

        var spriteIcon = PartDefine.GetIcon(data.name);

        // With no defined icon, a path is built from the part name. If that load fails, the
        // unknown icon is used.
        if (spriteIcon == string.Empty)
            spriteIcon = "GUI/PartIcon/" + data.name;

        imagePartIcon.sprite = Resources.Load<Sprite>(spriteIcon);

        if (imagePartIcon.sprite == null)
        {
            imagePartIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");
        }

        // The colour comes from the quality, but the image keeps its own alpha.
        imageQuality.color = PartQuality.GetColor(data.quality).Alpha(imageQuality.color.a);

        if (product.state == PartProductState.Progressing)
        {
            var t = product.startTime;

            // End = start plus the cost's day, hour, min and sec. For 0 d 1 h 30 min 0 s,
            // `_duration` = 5400 s. It is only recomputed while the entry is progressing.
            t = t.AddDays(product.design.productCost.day);
            t = t.AddHours(product.design.productCost.hour);
            t = t.AddMinutes(product.design.productCost.min);
            t = t.AddSeconds(product.design.productCost.sec);

            _duration = (float)t.Subtract(product.startTime).TotalSeconds;
        }

        _UpdateProgress();
    }

    void _UpdateProgress()
    {
        if (product.state == PartProductState.Progressing && CibaNetworkTime.isStateOK)
        {
            var now = (float)CibaNetworkTime.time.Subtract(product.startTime).TotalSeconds;
            // Elapsed time is measured from start. At 1350 s of 5400 the fill is 1 − 0.25 = 0.75,
            // and it drains to 0 at the end.
            imageProgress.fillAmount = 1 - now / _duration;
        }
        else
        {
            // The bar is empty when the entry is not progressing or network time is not available.
            imageProgress.fillAmount = 0;
        }
    }
}
