/*
 * HP and shield bars that follow a battle unit from a fixed side offset, each scaled by its
 * smoothed fraction. Init binds the unit and picks an offset above or below it from the unit's
 * starting height. It parents the bars to the unit, keeps the shield only if it has hp above 0,
 * and starts them hidden. Each frame the summed changes in both fractions drive the display. A
 * change fades the bars in, more than two seconds of no change fades them out, and the hp-bar
 * option turned off hides them almost at once. All fade tweens use this component as their DOTween
 * id so they can be killed together.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBarVerticalAdv : MonoBehaviour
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
    /// Set only in Init; null hides the shield row and skips all shield updates.
    /// </summary>
    private Shield shield;

    [HideInInspector]
    public Unit unit;

    private bool    _init;

    /// <summary>
    /// Fixed world offset from the unit, chosen once in Init.
    /// </summary>
    private Vector3 _offset;

    private bool    _show         = false;
    /// <summary>
    /// Alpha shared by the Show and Hide tweens, from 0 to 1.
    /// </summary>
    private float   _showingProgress = 0;

    private SpriteRenderer[] _allRenderers;

    private CibaGradientNumber _gnHp     = new CibaGradientNumber(1f, 0.75f, 0.50f);
    private CibaGradientNumber _gnShield = new CibaGradientNumber(1f, 0.75f, 0.50f);

    private float   _lastHp;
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

        // A unit below y = 0 gets its bars 150 units above it, and any other unit 150 below; both
        // are 200 units to the right.
        if (u.transform.position.y < 0f)
        {
            _offset = new Vector3(200f, 150f, 0);
        } else
        {
            _offset = new Vector3(200f, -150f, 0);
        }


        transform.parent = u.transform;
        _UpdatePos();

        shield = null;
        if (unit.shield != null && unit.shield.hp > 0)
        {
            shield = unit.shield;
        }

        _lastHp = 1;
        _lastShield = 1;

        // The shield row shows only for a shield captured above.
        panelShield.SetActive(shield != null);

        _show = false;
        panel.SetActive(false);

        _init = true;

    }

    public void OnEnable()
    {
        if (_init)
        {
            // A re-enable after Init resets to hidden and full, and kills any fade left from
            // before.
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
        // Clears world rotation every frame so the bars stay level however the parent unit turns.
        transform.eulerAngles = Vector3.zero;
    }

    void Update()
    {

        // Turning the option off while shown hides the bars within 0.01 s.
        if (_show && !VSOption.battleShowHpBar)
        {
            Hide(0.01f);
            return;
        }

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
            // Width is the smoothed fraction times the prefab's base scale.
            barHp.transform.localScale = new Vector3(_gnHp.Get() * _hpScale, barHp.transform.localScale.y, 1);

            _gnHp.Update(Time.deltaTime);

            move += Mathf.Abs(targetHp - _lastHp);

            _lastHp = targetHp;

            if (targetHp < 0.33f)
            {
                // Below 33% HP the bar uses riskColor, keeping the current alpha.
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a) ;
            }
            else
            {
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);
            }

            if (shield != null)
            {
                targetHp = (float)shield.curHp / (float)shield.hp;

                _gnShield.Set(targetHp);
                barShield.transform.localScale = new Vector3(_gnShield.Get() * _shieldScale, barShield.transform.localScale.y, 1);

                _gnShield.Update(Time.deltaTime);

                // Shield change adds to the HP change, so either one keeps the bars showing.
                move += Mathf.Abs(targetHp - _lastShield);

                _lastShield = targetHp;

                if (shield.IsWork())
                {
                    // Re-enables the icon that a non-working shield hid.
                    if (!iconShield.enabled)
                        iconShield.enabled = true;
                    iconShield.color = CibaColor.Alpha(normalColor, iconShield.color.a);

                    // Below 33% shield the bar turns risk-coloured; the bar colour is left as it
                    // was while the shield doesn't work.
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
                    // A non-working shield hides its icon until the shield works again.
                    if (iconShield.enabled)
                        iconShield.enabled = false;
                }
            }



            // Changes at or under 0.0001 count as no change.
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
                _noChangeTimer += Time.deltaTime;

                // After more than two idle seconds the bars fade out with the default duration
                // factor of 1.
                if (_noChangeTimer > 2f)
                {
                    if (_show == true)
                        Hide();
                }
            }
        }
        else
        {
            // A missing or invalid unit fades out at half the duration factor.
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

        // The fade-in lasts (1 − progress) × 0.5 s, so a full fade-in takes 0.5 s.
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

        // The fade-out lasts progress × duration, e.g. 0.6 × 1 = 0.6 s.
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
            // Deactivates the panel only when the fade completes.
            panel.SetActive(false);
        });
    }
    
}
