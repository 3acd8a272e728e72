/*
 * Floating HP bar that follows a battle unit, scaling a sprite by the unit's HP fraction through a
 * smoothing number and tinting it when HP is low. Init must run before Update can do useful work.
 * It binds the unit and sizes the bar: enemy width follows the unit's bounds, while the player bar
 * has a fixed width and is turned vertical. It then parents the bar under the unit and starts it
 * hidden. Each frame any HP change fades the bar in, more than two seconds without change fades it
 * out, and a missing or invalid unit fades it out faster. Every fade tween is tagged with this
 * component as its id, so Show, Hide, OnEnable and OnDisable can kill the running one.
 */
using UnityEngine;
using DG.Tweening;

class UnitHpBarNoShield : MonoBehaviour
{
    public SpriteRenderer barHp;
    /// <summary>
    /// Full-HP x scale of the bar: Awake reads the prefab's scale and Init multiplies it by a width
    /// factor.
    /// </summary>
    private float            _hpScale;

    public SpriteRenderer iconHp;

    public GameObject panel;

    public Color normalColor;
    public Color disableColor;
    public Color riskColor;   
    public Color recoveryColor;

    [HideInInspector]
    public Unit unit;

    private bool    _init;

    private Vector3 _offset;

    private bool    _show = false;
    /// <summary>
    /// Current alpha of all renderers, from 0 to 1; shared by Show and Hide so a reversed fade
    /// starts from wherever the last one stopped.
    /// </summary>
    private float   _showingProgress = 0;

    /// <summary>
    /// -1 selects the enemy layout in Init; other values select the player layout.
    /// </summary>
    private int     playerTurretPos;

    private SpriteRenderer[] _allRenderers;

    private CibaGradientNumber _gnHp = new CibaGradientNumber(1f, 0.75f, 0.50f);

    /// <summary>
    /// HP fraction seen on the previous frame; a difference from it counts as a change.
    /// </summary>
    private float   _lastHp;
    /// <summary>
    /// Seconds since the last HP change; it drives the auto-hide.
    /// </summary>
    private float   _noChangeTimer;

    void Awake()
    {
        _hpScale     = barHp.transform.localScale.x;
        _allRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    public void Init(Unit u, int playerTurretPos = -1)
    {
        unit = u;

        this.playerTurretPos = playerTurretPos;

        if (playerTurretPos == -1)
        {
            //Enemy
            float borderWidth = unit.bound.extents.x * 2;
            // Example: bound extents.x of 30 gives a width of 60 and a factor of 0.6; extents of
            // 20 gives 0.4, which is raised to 0.5, so small units still get half the base width.
            float hpPerWidth = unit.bound.extents.x * 2 / 100f;
            if (hpPerWidth < 0.5f)
            {
                hpPerWidth = 0.5f;
            }
            _hpScale = _hpScale * hpPerWidth;
            // Puts the panel's left end 7 units inside the unit's left edge.
            panel.transform.localPosition = new Vector3(-borderWidth * 0.5f + 7, 0, 0);
            _offset = new Vector3(0, unit.bound.extents.y + 75f, 0);
        }
        else
        {
            //Player
            float a = 150f;

            // Player bars use a fixed width of 150, which gives a factor of 1.5.
            float hpPerWidth = a / 100f;

            _hpScale = _hpScale * hpPerWidth;

            panel.transform.localPosition = new Vector3(0, a * 0.50f - 7, 0);
            // Rotating the panel -90 degrees makes the bar vertical, and the icon is turned back
            // +90 so it stays upright.
            panel.transform.localEulerAngles = new Vector3(0, 0, -90f); 
            iconHp.transform.localEulerAngles = new Vector3(0, 0, 90);

            _offset = new Vector3(-200, 0, 0);
        }


        transform.parent = u.transform;
        _UpdatePos();

        // Starts hidden; the first HP change that Update sees will show it.
        _show = false;
        panel.SetActive(false);

        _init = true;

        // Treating the unit as full HP means a unit that is already damaged triggers Show on its
        // first frame.
        _lastHp = 1;
        _gnHp.Init(1);
    }

    public void OnEnable()
    {
        // Unity calls OnEnable before Init on creation, so the reset only runs on later
        // re-enables. It then restores the hidden, full-HP state.
        if (_init)
        {
            DOTween.Kill(this);
            _show = false;
            panel.SetActive(false);
            _gnHp.Init(1);
            _lastHp = 1;
        }
    }
    public void OnDisable()
    {
        DOTween.Kill(this);
    }

    /// <summary>
    /// Places the bar at the unit plus the offset and clears world rotation so it doesn't turn with
    /// its parent unit; values of playerTurretPos above 1 match no branch and leave it unmoved.
    /// </summary>
    private void _UpdatePos()
    {
        if (playerTurretPos < 0)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
        else if (playerTurretPos == 0)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
        else if (playerTurretPos == 1)
        {
            transform.position = unit.position + _offset;
            transform.eulerAngles = Vector3.zero;
        }
    }

    void Update()
    {
        // With the option off this returns early and leaves the bar exactly as it was, shown or
        // hidden.
        if (VSOption.battleShowHpBar == false)
        {
            return;
        }

        if (unit != null && unit.isValid)
        {
            _UpdatePos();

            float move = 0;

            float targetHp = (float)unit.curHp / (float)unit.hp;

            _gnHp.Set(targetHp);
            // Width is the smoothed fraction times _hpScale, e.g. 0.5 × 1.5 = 0.75.
            barHp.transform.localScale = new Vector3(_gnHp.Get() * _hpScale, barHp.transform.localScale.y, 1);

            _gnHp.Update(Time.deltaTime);

            move += Mathf.Abs(targetHp - _lastHp);

            _lastHp = targetHp;

            if (targetHp < 0.33f)
            {
                // Below 33% HP the bar uses riskColor; the current alpha is kept so a running fade
                // isn't overwritten.
                barHp.color = CibaColor.Alpha(riskColor, barHp.color.a) ;
            }
            else
            {
                barHp.color = CibaColor.Alpha(normalColor, barHp.color.a);
            }

            // Any nonzero change counts and resets the idle timer.
            if (move > 0)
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

        // The fade-in time scales with how far there is to go: from a progress of 0.4 it takes (1
        // − 0.4) × 0.5 = 0.3 s, and a full fade takes 0.5 s.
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

        // The fade-out time is progress × duration: from full alpha it takes 1 s by default and
        // 0.5 s for an invalid unit.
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
            // The panel turns off only when the fade completes; if Show kills this tween first,
            // the panel stays active.
            panel.SetActive(false);
        });
    }
    
}
