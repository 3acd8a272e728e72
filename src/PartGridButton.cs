/*
 * A grid cell showing one warehouse part, with its icon, quality colour, level, sub-type icon and
 * a state badge, or an empty look when no part is set. The Show methods store the part, an
 * optional design and a use state, then call _SetState to redraw. The handler from the last Show
 * call receives this button when it is clicked. While the part's delete countdown runs, Update
 * keeps the mask's fill in step with the warehouse's remaining-time ratio.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 部件展示窗口里面的一个部件按钮
/// 
/// 这里指定的部件，在部件升级装备消除等全局性的事件之前都是不变的
/// </summary>
public class PartGridButton : MonoBehaviour
{
    public Image imagePartIcon;
    public Image imageQuality;
    public Image imageState;
    
    public Text textLevel;

    public Image imageDesign;
    public Image imageDeleteMask;
    public Sprite[] spriteState;

    public Image imageType;

    public PartData partData
    {
        get { return _partData;}
    }

    public PartDesign design
    {
        get { return _design; }
    }

    public void Awake()
    {
        // 自身的按钮
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Refresh()
    {
        _SetState();
    }

    public void ShowWithState(int partId, bool isCurrent, Action<PartGridButton> onClick)
    {
        ShowWithState(VSWorldData.partWarehouse.Get(partId), isCurrent, onClick);
    }

    public void ShowWithState(PartData partData, bool isCurrent, Action<PartGridButton> onClick)
    {
        _onClick = onClick;

        _partData = partData;
        // Current needs both isCurrent and installOn above zero, so an uninstalled part shows as
        // NoInstall even when isCurrent is true.
        if(isCurrent && _partData.installOn > 0)
            _state = PartUseState.Current;
        else if(_partData.installOn > 0)
            _state = PartUseState.Installed;
        else
            _state = PartUseState.NoInstall;
        // Clears any design so that the state badge decides the look.
        _design = null;

        _SetState();
    }

    public void ShowNoState(int partId, Action<PartGridButton> onClick)
    {
        ShowNoState(VSWorldData.partWarehouse.Get(partId), onClick);
    }

    public void ShowNoState(PartData part, Action<PartGridButton> onClick)
    {
        _partData = part;
        _onClick = onClick;
        _state = PartUseState.NotShow;
        _design = null;

        _SetState();
    }

    // 设计装配车间里面显示
    public void ShowDesign(PartData part, PartDesign design, Action<PartGridButton> onClick)
    {
        _partData = part;
        _onClick = onClick;
        _state = PartUseState.NotShow;
        _design = design;

        _SetState();
    }

    // 设计装配车间里面显示
    public void ShowEmpty()
    {
        // _state and _onClick keep their earlier values, and _SetState does not read them when
        // there is no part.
        _partData = null;
        _design = null;

        _SetState();
    }

    // 点击装配
    public void OnClick()
    {
        // Without a handler the click does nothing, and no sound plays.
        if(_onClick != null)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1);
            _onClick(this);
        }
    }

    protected void _SetState()
    {
        if(_partData == null)
        {
            // spriteState is indexed from 0 to 3: 0 is the neutral badge, 1 installed, 2 current
            // and 3 pending deletion, so the array needs at least four sprites.
            imageState.sprite = spriteState[0];
            imagePartIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/None");
            imageQuality.color = new Color(0, 0, 0, 0);
            if(textLevel != null)
                textLevel.text = string.Empty;
            imageType.enabled = false;
            imageDeleteMask.gameObject.SetActive(false);
        }
        else
        {
            imageType.enabled = true;
            imageType.sprite = Resources.Load<Sprite>("GUI/PartSubIcon/" + _partData.sub);

            // Design and no-state displays take priority over deletion and install state, and show
            // the neutral badge faded to 0.3 alpha.
            if(_design != null || _state == PartUseState.NotShow)
            {
                imageState.sprite = spriteState[0];
                imageState.color = new Color(1, 1, 1, .3f);
            }
            else if(VSWorldData.partWarehouse.IsInDelete(_partData.id))
            {
                imageState.sprite = spriteState[3];
                imageState.color = new Color(1, 1, 1, 1);
            }
            else
            {
                if(_state == PartUseState.NoInstall)
                {
                    imageState.sprite = spriteState[0];
                    imageState.color = new Color(1, 1, 1, .3f);
                }
                else if(_state == PartUseState.Installed)
                {
                    imageState.sprite = spriteState[1];
                    imageState.color = new Color(1, 1, 1, 1);
                }
                else if(_state == PartUseState.Current)
                {
                    imageState.sprite = spriteState[2];
                    imageState.color = new Color(1, 1, 1, 1);
                }
            }

            
            // An empty icon path from PartDefine falls back to GUI/PartIcon/ plus the part name,
            // and a failed load falls back to the Unknown icon.
            string icon = PartDefine.GetIcon(_partData.name);
            if(icon == string.Empty)
                icon = "GUI/PartIcon/" + _partData.name;
            imagePartIcon.sprite = Resources.Load<Sprite>(icon);
            if(imagePartIcon.sprite == null)
                imagePartIcon.sprite = Resources.Load<Sprite>("GUI/CommonIcon/Unknown");

            // The quality colour is combined with the image's current alpha.
            imageQuality.color = CibaColor.Alpha(PartQuality.GetColor(_partData.quality), imageQuality.color.a);
            if(textLevel != null)
            {
                if(_design == null)
                    textLevel.text = _partData.level.ToString();
                else
                    textLevel.text = string.Empty;
            }

            if(imageDesign != null)
                imageDesign.gameObject.SetActive(_design != null);

            // Designs never show the delete mask, even while the part is counting down.
            if(_design == null && VSWorldData.partWarehouse.IsInDelete(_partData))
            {
                imageDeleteMask.gameObject.SetActive(true);
                imageDeleteMask.fillAmount = 
                    VSWorldData.partWarehouse.GetDeleteLeftTimeRatio(_partData.id);
            }
            else
                imageDeleteMask.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The mask is turned on only in the branch where a part is set, so _partData is present
        // whenever this reads it.
        if(imageDeleteMask.gameObject.activeSelf)
            imageDeleteMask.fillAmount = 
                    VSWorldData.partWarehouse.GetDeleteLeftTimeRatio(_partData.id);
    }

    private PartData _partData;

    private PartUseState _state;

    private Action<PartGridButton> _onClick;

    private PartDesign _design;
}
