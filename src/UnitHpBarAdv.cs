/*
 * Draws a floating health bar above one unit, with optional shield and single-armour bars, and
 * fades it in only while those values are changing. Init binds the bar to a unit, parents it,
 * picks the shield and armour sources and hides the panel; Update does nothing useful before that,
 * and OnEnable resets the tracked values when an initialised bar is enabled again. Each frame
 * Update moves the bar, rescales and recolours each bar from a current-to-max ratio, and sums how
 * much those ratios moved since the last frame. A nonzero sum calls Show, while two quiet seconds,
 * an invalid unit or the display option being off call Hide; both fade every child SpriteRenderer
 * through one tween tagged with this component.
 */
using DG.Tweening;
using UnityEngine;

internal class UnitHpBarAdv : MonoBehaviour
{
    public SpriteRenderer barHp;
    /// <summary>
    /// Prefab width of the HP bar, read in Awake and used as the bar's width at 100%; the shield
    /// and armour scale fields below work the same way.
    /// </summary>
    private float _hpScale;

    public SpriteRenderer barShield;
    private float _shieldScale;

    public SpriteRenderer barArmorSimple;
    private float _armorSimpleScale;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;
    public SpriteRenderer iconArmor;

    /// <summary>
    /// Ratios seen on the previous frame; Update compares each new ratio against these to decide
    /// whether anything changed.
    /// </summary>
    private float _lastHp = 0;
    private float _lastShield = 0;
    private float _lastArmorSimple = 0;
    /// <summary>
    /// Seconds since the last frame in which any tracked ratio moved; it goes back to zero on any
    /// change.
    /// </summary>
    private float _noChangeTimer = 0;

    public GameObject panelArmor;
    public GameObject panel;
    public Color normalColor;
    public Color disableColor;
    public Color riskColor;
    public Color recoveryColor;

    /// <summary>
    /// Each bar's drawn width comes from Get on its number rather than from the raw ratio; Set
    /// gives the new target and Update advances it by the frame time after the width is read.
    /// </summary>
    private CibaGradientNumber _gnHp = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnShield = new CibaGradientNumber(1, 0.75f, 0.5f);
    private CibaGradientNumber _gnArmorSimple = new CibaGradientNumber(1, 0.75f, 0.5f);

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
    /// Current fade level from 0 to 1 shared by Show and Hide, so a fade that reverses halfway
    /// starts from where the last one stopped.
    /// </summary>
    private float _showingProgress;

    private SpriteRenderer[] _allRenderers;

    void Awake()
    {
        _hpScale = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        _armorSimpleScale = barArmorSimple.transform.localScale.x;
        // Collected once here; the fade tweens write alpha to every renderer in this list, the
        // icons included.
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u)
    {
        unit = u;
        transform.parent = unit.transform;
        // Example: bound extents of (100, 50, 0) give an offset of (275, 200, 0) from the unit's
        // position.
        _offset = unit.bound.extents + new Vector3(175.0f, 150.0f, 0);
        _UpdatePos();

        shield = null;
        armorBack = null;
        armorLeft = null;
        armorRight = null;
        armorSimple = null;
        // A shield whose max hp is zero or below at Init counts as no shield, so its icon is
        // hidden and its bar drawn at zero width.
        if (unit.shield != null && unit.shield.hp > 0)
        {
            shield = unit.shield;
        }
        if (unit.unitClass == UnitClass.Simple)
        {
            // A Simple unit is read as a SimpleUnit and any other class as an AssembleUnit below,
            // so the unit class decides which armour fields get filled.
            armorSimple = (unit as SimpleUnit).armor;
            if (armorSimple != null)
            {
                panelArmor.SetActive(true);
            }
            else
            {
                panelArmor.SetActive(false);
            }
        }
        else
        {
            Part[] allParts = (unit as AssembleUnit).allParts;
            // When several parts share a slot the last one in the array wins; a part whose
            // implementation isn't an Armor leaves that field null.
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
            if (armorLeft == null && armorRight == null && armorBack == null)
            {
                panelArmor.SetActive(false);
            }
            else
            {
                panelArmor.SetActive(true);
            }
        }

        // Starting hidden with every last ratio at 1 means a unit at full values stays invisible,
        // while one that starts at 80% hp makes a first-frame change of 0.2 and shows.
        _show = false;
        panel.SetActive(false);

        _init = true;

        _lastHp = 1;
        _lastShield = 1;
        _lastArmorSimple = 1;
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
        // deactivate the panel after this reset.
        DOTween.Kill(this);
        _show = false;
        panel.SetActive(false);
        _gnHp.Init(1);
        _lastHp = 1;
        _gnShield.Init(1);
        _lastShield = 1;
        _gnArmorSimple.Init(1);
        _lastArmorSimple = 1;
    }
    public void OnDisable()
    {
        DOTween.Kill(this);
    }

    void Update()
    {
        // Turning the option off while shown hides almost at once; the early return then skips
        // every bar update until the option is back on.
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
            // Only the raw ratio feeds the change sum, so a drawn bar that is still catching up
            // does not keep the panel shown.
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
                if (!iconShield.enabled) iconShield.enabled = true;
                hpSca = (float)shield.curHp / (float)shield.hp;
                _gnShield.Set(hpSca);
                barShield.transform.localScale = new Vector3(_gnShield.Get() * _shieldScale, barShield.transform.localScale.y, 1);
                _gnShield.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastShield));
                _lastShield = hpSca;
                // A shield that is not working draws its bar in recoveryColor and its icon in
                // disableColor whatever its ratio; the 0.33 risk threshold only applies while it
                // works.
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
                if (iconShield.enabled) iconShield.enabled = false;
                barShield.transform.localScale = new Vector3(0, barShield.transform.localScale.y, 1);
            }

            if (armorSimple != null)
            {
                if (!iconArmor.enabled) iconArmor.enabled = true;
                hpSca = (float)armorSimple.curArmorHp / (float)armorSimple.armorHp;
                _gnArmorSimple.Set(hpSca);
                barArmorSimple.transform.localScale = new Vector3(_gnArmorSimple.Get() * _armorSimpleScale, barArmorSimple.transform.localScale.y, 1);
                _gnArmorSimple.Update(Time.deltaTime);
                cost += (Mathf.Abs(hpSca - _lastArmorSimple));
                _lastArmorSimple = hpSca;
                if (!armorSimple.IsWork())
                {
                    iconArmor.color = CibaColor.Alpha(disableColor, iconArmor.color.a);
                    barArmorSimple.color = CibaColor.Alpha(recoveryColor, barArmorSimple.color.a);
                }
                else
                {
                    iconArmor.color = CibaColor.Alpha(normalColor, iconArmor.color.a);
                    if (hpSca < 0.33f)
                    {
                        barArmorSimple.color = CibaColor.Alpha(riskColor, barArmorSimple.color.a);
                    }
                    else
                    {
                        barArmorSimple.color = CibaColor.Alpha(normalColor, barArmorSimple.color.a);
                    }
                }
            }
            else
            {
                if (iconArmor.enabled) iconArmor.enabled = false;
                barArmorSimple.transform.localScale = new Vector3(0, barArmorSimple.transform.localScale.y, 1);
            }


            // Example: hp falling from 100 to 90 adds 0.1 to the sum, resets the quiet timer and
            // shows the bar; after more than two seconds with a sum at or below 0.0001 it fades
            // out over the default duration.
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
                if (_noChangeTimer > 2f)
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
