/*
 * Draws a floating health bar for an assembled unit, with a shield bar and separate bars for left,
 * right and back armour, and fades it in only while those values change. Init binds it to a unit,
 * collects the shield and the three armour parts, restores the armour bars to their prefab width
 * and colour, and hides the panel. Each frame Update moves the bar, rescales and recolours each
 * present bar from its current-to-max ratio, sets the armour icon from whether any armour piece
 * works, and sums how much the ratios moved. A nonzero sum calls Show, while three quiet seconds,
 * an invalid unit or the display option being off call Hide; both fade every child SpriteRenderer
 * through one tween tagged with this component.
 */
using DG.Tweening;
using UnityEngine;

internal class UnitHpBarAdvCustom : MonoBehaviour
{
    public SpriteRenderer barHp;
    /// <summary>
    /// Prefab width of the HP bar, read in Awake and used as the bar's width at 100%; the shield
    /// scale works the same way.
    /// </summary>
    private float _hpScale;

    public SpriteRenderer barShield;
    private float _shieldScale;

    public SpriteRenderer barArmorLeft;
    public SpriteRenderer barArmorRight;
    public SpriteRenderer barArmorBack;
    private float _armorLeftScale;
    private float _armorRightScale;
    private float _armorBackScale;
    /// <summary>
    /// Prefab colours of the armour bars, kept so Init can undo the recolouring done while the bar
    /// served an earlier unit.
    /// </summary>
    private Color _armorLeftColor;
    private Color _armorRightColor;
    private Color _armorBackColor;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public SpriteRenderer iconArmor;

    /// <summary>
    /// Ratios from the previous frame; Update measures each frame's change against them.
    /// </summary>
    private float _lastHp = 0;
    private float _lastShield = 0;
    private float _lastArmorLeft = 0;
    private float _lastArmorRight = 0;
    private float _lastArmorBack = 0;
    /// <summary>
    /// Seconds since any tracked ratio last moved; any change puts it back to zero.
    /// </summary>
    private float _noChangeTimer = 0;

    public GameObject panelArmor;
    public GameObject panel;
    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    /// <summary>
    /// Each bar's width is read through Get; Set gives the target ratio and Update advances it by
    /// the frame time after the width is read.
    /// </summary>
    private CibaGradientNumber _gnHp = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnShield = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnArmorLeft = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnArmorRight = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnArmorBack = new CibaGradientNumber(1, 0.75f, 0.5f);

    private Shield shield;
    private Armor armorLeft;
    private Armor armorBack;
    private Armor armorRight;
    private Armor armorSimple;

    [HideInInspector]
    public Unit unit;
    private bool _init;
    /// <summary>
    /// Offset from the unit's position, fixed once in Init from the unit's bounds.
    /// </summary>
    private Vector3 _offset;
    private bool _show;
    /// <summary>
    /// Fade level from 0 to 1 shared by Show and Hide, so a reversed fade resumes from its current
    /// point.
    /// </summary>
    private float _showingProgress;

    private SpriteRenderer[] _allRenderers;

    void Awake()
    {
        _hpScale = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        // Each armour bar keeps its own prefab width as its full size, and its prefab colour.
        _armorLeftScale = barArmorLeft.transform.localScale.x;
        _armorRightScale = barArmorRight.transform.localScale.x;
        _armorBackScale = barArmorBack.transform.localScale.x;
        _armorLeftColor = barArmorLeft.color;
        _armorRightColor = barArmorRight.color;
        _armorBackColor = barArmorBack.color;
        // Gathered once; the fades write alpha to every renderer here, icons included.
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u)
    {
        unit = u;
        transform.parent = unit.transform;
        // Example: bound extents of (100, 50, 0) give an offset of (275, 200, 0).
        _offset = unit.bound.extents + new Vector3(175.0f, 150.0f, 0);
        _UpdatePos();

        shield = null;
        armorBack = null;
        armorLeft = null;
        armorRight = null;
        armorSimple = null;
        // A shield with zero or negative max hp at Init is treated as absent.
        if (unit.shield != null && unit.shield.hp > 0)
        {
            shield = unit.shield;
        }
        // The unit must be an AssembleUnit: for any other type the as-cast yields null and reading
        // allParts throws a NullReferenceException.
        Part[] allParts = (unit as AssembleUnit).allParts;
        // A later part in the same slot replaces an earlier one; a part whose implementation isn't
        // an Armor leaves that slot null.
        for (int i = 0; i < allParts.Length; i++)
        {
            if (allParts[i].partSub == PartSub.ArmorLeft)
            {
                armorLeft = allParts[i].partImp as Armor;
            }
            else if (allParts[i].partSub == PartSub.ArmorRight)
            {
                armorRight = allParts[i].partImp as Armor;
            }
            else if (allParts[i].partSub == PartSub.ArmorBack)
            {
                armorBack = allParts[i].partImp as Armor;
            }
        }
        // The armour panel shows as soon as any one of the three slots holds an Armor.
        if (armorLeft == null && armorRight == null && armorBack == null)
        {
            panelArmor.SetActive(false);
        }
        else
        {
            panelArmor.SetActive(true);
        }
        // A pooled bar drops the last unit's armour widths and colours for the prefab's.
        barArmorLeft.transform.localScale = new Vector3(_armorLeftScale, barArmorLeft.transform.localScale.y, 1);
        barArmorLeft.color = CibaColor.Alpha(_armorLeftColor, barArmorLeft.color.a);
        barArmorRight.transform.localScale = new Vector3(_armorRightScale, barArmorRight.transform.localScale.y, 1);
        barArmorRight.color = CibaColor.Alpha(_armorRightColor, barArmorRight.color.a);
        barArmorBack.transform.localScale = new Vector3(_armorBackScale, barArmorBack.transform.localScale.y, 1);
        barArmorBack.color = CibaColor.Alpha(_armorBackColor, barArmorBack.color.a);

        // A hidden start with last ratios of 1 keeps a unit at full values invisible; one starting
        // at 60% armour on a side shows on the first frame with a change of 0.4.
        _show = false;
        panel.SetActive(false);

        _init = true;

        _lastHp = 1;
        _lastShield = 1;
        _lastArmorLeft = 1;
        _lastArmorRight = 1;
        _lastArmorBack = 1;
    }

    private void _UpdatePos()
    {
        transform.position = unit.transform.position + _offset;
        // Clearing the rotation keeps the bar level even though it is parented to a unit that may
        // turn.
        transform.eulerAngles = Vector3.zero;
    }

    public void OnEnable()
    {
        // Unity can call OnEnable before Init has run on a new bar, so the reset only applies once
        // the bar has been bound to a unit.
        if (!_init) return;

        // Stops any fade tagged with this component so its callbacks cannot change alpha or
        // deactivate the panel after the reset.
        DOTween.Kill(this);
        _show = false;
        panel.SetActive(false);
        // Every number and every last ratio goes back to 1, so a re-enabled bar starts from full
        // values and stays hidden until one drops.
        _gnHp.Init(1);
        _lastHp = 1;
        _gnShield.Init(1);
        _lastShield = 1;
        _gnArmorLeft.Init(1);
        _lastArmorLeft = 1;
        _gnArmorBack.Init(1);
        _lastArmorBack = 1;
        _gnArmorRight.Init(1);
        _lastArmorRight = 1;
    }
    public void OnDisable()
    {
        DOTween.Kill(this);
    }

    void Update()
    {
        // Turning the option off while shown hides almost at once; the early return then skips all
        // bar updates until the option is back on.
        if (_show && !VSOption.battleShowHpBar.val)
        {
            Hide(0.01f);
        }
        if (VSOption.battleShowHpBar.val == false) return;
        if (unit != null && unit.isValid)
        {
            _UpdatePos();

            float cost = 0;

            // Example: curHp 30 of hp 100 gives 0.3, under 0.33, so the bar takes riskColor; each
            // recolour keeps the renderer's current alpha so the fade is not undone.
            float hpSca = (float)unit.curHp / (float)unit.hp;
            _gnHp.Set(hpSca);
            barHp.transform.localScale = new Vector3(_gnHp.Get() * _hpScale, barHp.transform.localScale.y, 1);
            _gnHp.Update(Time.deltaTime);
            // Only the raw ratio feeds the change sum, so a drawn bar still catching up does not
            // keep the panel shown.
            cost += (Mathf.Abs(hpSca - _lastHp));
            _lastHp = hpSca;
            if (hpSca < 0.33f)
            {
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a);
            }
            else
            {
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);
            }

            if (shield != null)
            {
                hpSca = (float)shield.curHp / (float)shield.hp;
                _gnShield.Set(hpSca);
                barShield.transform.localScale = new Vector3(_gnShield.Get() * _shieldScale, barShield.transform.localScale.y, 1);
                _gnShield.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastShield));
                _lastShield = hpSca;
                // A shield that is not working shows recoveryColor on its bar and disableColor on
                // its icon whatever its ratio; the 0.33 threshold only applies while it works.
                if (!shield.IsWork())
                {
                    iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
                    barShield.color = CibaColor.Alpha(recoveryColor, barShield.color.a);
                }
                else
                {
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);
                    if (hpSca < 0.33f)
                    {
                        barShield.color = CibaColor.Alpha(riskColor, barShield.color.a);
                    }
                    else
                    {
                        barShield.color = CibaColor.Alpha(normalColor, barShield.color.a);
                    }
                }
            }
            else
            {
                // Without a shield the icon stays visible but takes disableColor, and the bar
                // collapses to zero width.
                iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
                barShield.transform.localScale = new Vector3(0, barShield.transform.localScale.y, 1);
            }

            // A missing armour piece leaves its bar untouched, so it keeps the prefab width and
            // colour Init gave it and adds nothing to the change sum.
            if (armorLeft != null)
            {
                // Example: curArmorHp 20 of armorHp 100 gives 0.2; while working that is under
                // 0.33 and shows riskColor, while not working it shows recoveryColor.
                hpSca = (float)armorLeft.curArmorHp / (float)armorLeft.armorHp;
                _gnArmorLeft.Set(hpSca);
                barArmorLeft.transform.localScale = new Vector3(_gnArmorLeft.Get() * _armorLeftScale, barArmorLeft.transform.localScale.y, 1);
                _gnArmorLeft.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastArmorLeft));
                _lastArmorLeft = hpSca;
                if (!armorLeft.IsWork())
                {
                    barArmorLeft.color = CibaColor.Alpha(recoveryColor, barArmorLeft.color.a);
                }
                else
                {
                    if (hpSca < 0.33f)
                    {
                        barArmorLeft.color = CibaColor.Alpha(riskColor, barArmorLeft.color.a);
                    }
                    else
                    {
                        barArmorLeft.color = CibaColor.Alpha(normalColor, barArmorLeft.color.a);
                    }
                }
            }
            // The right and back bars repeat the left-bar steps, each with its own number, scale
            // and last ratio.
            if (armorRight != null)
            {
                hpSca = (float)armorRight.curArmorHp / (float)armorRight.armorHp;
                _gnArmorRight.Set(hpSca);
                barArmorRight.transform.localScale = new Vector3(_gnArmorRight.Get() * _armorRightScale, barArmorRight.transform.localScale.y, 1);
                _gnArmorRight.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastArmorRight));
                _lastArmorRight = hpSca;
                if (!armorRight.IsWork())
                {
                    barArmorRight.color = CibaColor.Alpha(recoveryColor, barArmorRight.color.a);
                }
                else
                {
                    if (hpSca < 0.33f)
                    {
                        barArmorRight.color = CibaColor.Alpha(riskColor, barArmorRight.color.a);
                    }
                    else
                    {
                        barArmorRight.color = CibaColor.Alpha(normalColor, barArmorRight.color.a);
                    }
                }
            }
            if (armorBack != null)
            {
                hpSca = (float)armorBack.curArmorHp / (float)armorBack.armorHp;
                _gnArmorBack.Set(hpSca);
                barArmorBack.transform.localScale = new Vector3(_gnArmorBack.Get() * _armorBackScale, barArmorBack.transform.localScale.y, 1);
                _gnArmorBack.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastArmorBack));
                _lastArmorBack = hpSca;

                if (!armorBack.IsWork())
                {
                    barArmorBack.color = CibaColor.Alpha(recoveryColor, barArmorBack.color.a);
                }
                else
                {
                    if (hpSca < 0.33f)
                    {
                        barArmorBack.color = CibaColor.Alpha(riskColor, barArmorBack.color.a);
                    }
                    else
                    {
                        barArmorBack.color = CibaColor.Alpha(normalColor, barArmorBack.color.a);
                    }
                }
            }
            // The armour icon greys out only when no piece works, a missing piece counting as not
            // working: left missing, right broken and back working still gives normalColor.
            if (
                ((armorLeft == null) || !armorLeft.IsWork())
                && ((armorRight == null) || !armorRight.IsWork())
                && ((armorBack == null) || !armorBack.IsWork()))
            {
                iconArmor.color = CibaColor.Alpha(disableColor, iconArmor.color.a);
            }
            else
            {
                iconArmor.color = CibaColor.Alpha(normalColor, iconArmor.color.a);
            }


            // Example: armour falling from 100 to 75 adds 0.25, resets the timer and shows the
            // bar; it fades out only after more than three seconds with no change.
            if (cost > 0.0001f)
            {
                _noChangeTimer = 0;
                if (!this._show)
                {
                    Show();
                }
            }
            else
            {
                _noChangeTimer += Time.deltaTime;
                if (_noChangeTimer > 3f)
                {
                    if (_show)
                    {
                        Hide();
                    }
                }
            }
        }
        else
        {
            if (_show)
            {
                // A unit that is gone or no longer valid fades its bar out in half the default
                // time.
                Hide(0.5f);
            }
        }

    }

    private void Show()
    {
        if (_show) return;
        DOTween.Kill(this);
        _show = true;
        panel.SetActive(true);
        // The duration scales with the distance left: from a progress of 0.4 the fade-in takes (1
        // - 0.4) * 0.25 = 0.15 seconds, and SetId lets DOTween.Kill(this) stop it.
        DOVirtual.Float(_showingProgress, 1.0f, (1.0f - _showingProgress) * 0.25f, (float f) =>
        {
            _showingProgress = f;
            for (int i = 0; i < _allRenderers.Length; i++)
            {
                _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }
        }).SetId(this);
    }
    private void Hide(float duration = 1.0f)
    {
        if (!_show) return;
        DOTween.Kill(this);
        _show = false;
        // The given duration is scaled by the current progress, so fading from 1 with the default
        // takes 1 second and from 0.5 takes 0.5; the panel is deactivated only when the fade
        // completes.
        DOVirtual.Float(_showingProgress, 0, _showingProgress * duration, (float f) =>
        {
            _showingProgress = f;
            for (int i = 0; i < _allRenderers.Length; i++)
            {
                _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }
        }).SetId(this).OnComplete(() =>
        {
            panel.SetActive(false);
        });
    }
}
