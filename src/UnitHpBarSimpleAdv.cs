/*
 * Floating HP and shield bars above a battle unit, each scaled by its smoothed fraction and tinted
 * by state. Init binds the unit, offsets the bars to the upper left of the unit's bounds, and
 * parents them to it. It keeps the unit's shield only if that shield exists and has hp above 0,
 * and starts the bars hidden. Each frame the changes in both fractions are summed. Any real change
 * fades the bars in, more than two seconds without change fades them out, and turning the hp-bar
 * option off hides them almost at once. Show, Hide, OnEnable and OnDisable share one DOTween id,
 * this component, so each can kill the running fade.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBarSimpleAdv : MonoBehaviour
{
    public SpriteRenderer barHp;
    private float            _hpScale;

    public SpriteRenderer barShield;
    private float            _shieldScale;

    public SpriteRenderer iconHp;
    public SpriteRenderer iconShield;

    public GameObject panelShield;
    public GameObject panelBars;

    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;   
    public Color recoveryColor;

    /// <summary>
    /// Captured once in Init; null means no shield bar, and a shield gained later is not tracked.
    /// </summary>
    private Shield shield;

    [HideInInspector]
    public Unit unit;

    private bool    _init;

    private Vector3 _offset;

    private bool    _show = false;
    private float   _showingProgress = 0;

    private SpriteRenderer[] _allRenderers;

    private CibaGradientNumber _gnHp = new CibaGradientNumber(1f, 0.75f, 0.50f);
    private CibaGradientNumber _gnShield = new CibaGradientNumber(1f, 0.75f, 0.50f);

    private float   _lastHp;
    /// <summary>
    /// Shield fraction from the previous frame, used the same way as _lastHp.
    /// </summary>
    private float   _lastShield;
    private float   _noChangeTimer;

    void Awake()
    {
        _hpScale     = barHp.transform.localScale.x;
        _shieldScale = barShield.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u)
    {
        unit = u;

        // Example: extents of (40, 30) give an offset of (-185, 125).
        _offset = new Vector3(-145 - unit.bound.extents.x, unit.bound.extents.y + 80f + 15f, 0);

        transform.parent = u.transform;
        _UpdatePos();

        shield = null;
        if (unit.shield != null && unit.shield.hp > 0)
        {
            shield = unit.shield;
        }

        _lastHp = 1;
        _lastShield = 1;
        _gnHp.Init(1);
        _gnShield.Init(1);

        // The shield row is visible only when a shield was captured.
        panelShield.SetActive(shield != null);
        _show = false;
        panel.SetActive(false);

        _init = true;
    }

    public void OnEnable()
    {
        if (_init)
        {
            DOTween.Kill(this);
            _show = false;
            panel.SetActive(false);
            _gnHp.Init(1);
            _lastHp = 1;
            _gnShield.Init(1);
            _lastShield = 1;
        }
    }
    public void OnDisable()
    {
        DOTween.Kill(this);
    }

    private void _UpdatePos()
    {
        transform.position = unit.position + _offset;
        transform.eulerAngles = Vector3.zero;
    }

    void Update()
    {
        // If the option is switched off while the bars are shown, they fade out in at most 0.01 s.
        if (_show && !VSOption.battleShowHpBar)
        {
            Hide(0.01f);
            return;
        }

        // While the option stays off nothing else runs.
        if (!VSOption.battleShowHpBar)       
        {
            return;
        }

        if (unit != null && unit.isValid)
        {
            _UpdatePos();

            float move = 0;

            float targetHp = (float)unit.curHp / (float)unit.hp;

            _gnHp.Set(targetHp);
            barHp.transform.localScale = new Vector3(_gnHp.Get() * _hpScale, barHp.transform.localScale.y, 1);

            _gnHp.Update(Time.deltaTime);

            move += Mathf.Abs(targetHp - _lastHp);

            _lastHp = targetHp;

            if (targetHp < 0.33f)
            {
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a) ;
            }
            else
            {
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);
            }

            if (shield != null)
            {
                // Reuses targetHp for the shield fraction; the HP colour has already been set from
                // the HP value.
                targetHp = (float)shield.curHp / (float)shield.hp;

                _gnShield.Set(targetHp);
                barShield.transform.localScale = new Vector3(_gnShield.Get() * _shieldScale, barShield.transform.localScale.y, 1);

                _gnShield.Update(Time.deltaTime);

                // Shield changes add to the same total, so damage to either bar shows the panel.
                move += Mathf.Abs(targetHp - _lastShield);

                _lastShield = targetHp;

                // A working shield gets the normal icon and a risk-coloured bar below 33%; a
                // non-working one gets the disabled icon and the recovery bar colour.
                if (shield.IsWork())
                {
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);

                    if (targetHp < 0.33f)
                    {
                        barShield.color = CibaColor.Alpha(riskColor, barShield.color.a);
                    } else
                    {
                        barShield.color = CibaColor.Alpha(normalColor, barShield.color.a);
                    }

                }
                else
                {
                    iconShield.color = CibaColor.Alpha(disableColor, iconShield.color.a);
                    barShield.color = CibaColor.Alpha(recoveryColor, barShield.color.a);
                }
            }



            // The small threshold keeps float noise from counting as a change.
            if (move > 0.0001f)
            {
                _noChangeTimer = 0;
                if (_show == false)
                {
                    Show();
                }
            }
            else
            {
                // The timer runs only while neither fraction moves.
                _noChangeTimer += Time.deltaTime;

                if (_noChangeTimer > 2f)
                {
                    if (_show == true)
                        Hide();
                }
            }
        }
        else
        {
            // A missing or invalid unit fades out with half the duration factor.
            if (_show == true)
                Hide(0.50f);
        }
    }



    private void Show()
    {
        if (_show == true)
        {
            return;
        }
       
        DOTween.Kill(this);

        _show = true;

        panel.SetActive(true);

        // From a progress of 0.4 the fade-in takes 0.3 s; a full fade-in takes 0.5 s.
        DOVirtual.Float(_showingProgress, 1, (1 - _showingProgress) * 0.5f,
        (float f) =>
        {
            _showingProgress = f;
            for (int i = 0; i < _allRenderers.Length; ++i)
            {
                _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }
        }).SetId(this);

    }

    private void Hide(float duration = 1)
    {
        if (_show == false)
        {
            return;
        }
       
        DOTween.Kill(this);

        _show = false;

        // The fade-out time is progress × duration, so a partly visible bar fades out faster.
        DOVirtual.Float(_showingProgress, 0, _showingProgress * duration,
        (float f) =>
        {
            _showingProgress = f;
            for(int i = 0; i < _allRenderers.Length; ++i)
            {
                _allRenderers[i].color = CibaColor.Alpha(_allRenderers[i].color, f);
            }
        }).SetId(this).OnComplete(
        () =>
        {
            // Runs only if the fade finishes; a Show that kills this tween leaves the panel
            // active.
            panel.SetActive(false);
        });
    }
    
}
