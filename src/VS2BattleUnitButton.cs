/*
 * Runs one unit-spawn button through three states. A press enters SelectCount with a count of one
 * if the building can pay, and further taps, or holding for 0.2 seconds, raise the count while it
 * stays affordable. Dragging from SelectCount moves a preview of the unit 400 units above the
 * pointer and lights the lane under it. On release it calls building.CreateUnit with that lane and
 * count. Releasing without dragging keeps the count for 0.5 seconds before it resets. A press on
 * one button clears the others through VS2BattlePlayUI.ClearState.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class VS2BattleUnitButton : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    enum State
    {
        SelectCount,
        Drag,
        None,
    }

    public Image imageIcon;
    public Image imageFrame;
    public Image[] imagePoints;
    public Sprite spriteNormal;
    public Sprite spriteNoPoint;
    public Sprite spriteDragging;
    public Text textBuildSkillPoint;
    public Text textBuildCount;

    VS2PlayerBuilding building;
    /// <summary>
    /// The point pool pays when buildPoint is larger than buildSkillPoint; otherwise, including a
    /// tie, the skillPoint pool pays.
    /// </summary>
    int buildPoint;     //需要的人口
    int buildSkillPoint;    //单位对应的技能点
    bool isBoss;
    bool isExistSuper;  //己方是否已有同名单位在场
    /// <summary>
    /// Holds the last object IsExistSuper found under the unit's name, and is cleared when no
    /// active faction-1 match is found.
    /// </summary>
    GameObject superUnit;
    string unitName;
    Unit unitShow;          //拖拽时显示的单位
    /// <summary>
    /// A count label parented to the preview unit, showing the count while dragging.
    /// </summary>
    TextMesh textBuildCountOnUnit;
    State _state = State.None;
    int unitIdx;

    int _buildCount = 0;
    /// <summary>
    /// The lane under the pointer during a drag, or -1; a release with -1 spawns nothing.
    /// </summary>
    int _curSelectWay = -1;
    /// <summary>
    /// Accumulates frame time so that the scene search in IsExistSuper runs about three times a
    /// second.
    /// </summary>
    float _findSuperTimer = 0.0f;
    /// <summary>
    /// Countdown after a release in SelectCount; when it runs out, the selection resets. -1 means
    /// it is inactive.
    /// </summary>
    float _pointerUpWaitTimer = 0.0f;

    /// <summary>
    /// Hold delay before auto-increment starts; a value of 0 or below means it is not counting
    /// down.
    /// </summary>
    float _startPressTimer = 0.0f;
    /// <summary>
    /// Time since the last auto-increment; a negative value means auto-increment is off.
    /// </summary>
    float _pressAddTimer = 0.0f;

    public void Init(VS2PlayerBuilding building, int idx, int faction)
    {
        this.building = building;
        this.unitIdx = idx;

        int i = 0;
        unitName = building.unitInfos[idx].name;
        buildPoint = VSUnitConfigDefine.Get(unitName).buildPoint;
        buildSkillPoint = VSUnitConfigDefine.Get(unitName).buildSkillPoint;
        isBoss = VSUnitConfigDefine.Get(unitName).isBoss;
        string icon = "GUI/UnitIcon/" + unitName;
        imageIcon.sprite = Resources.Load<Sprite>(icon);
        // Point-pool units show one pip per point and no number, and imagePoints needs at least
        // buildPoint entries. Skill-pool units show their skill cost as text with all pips hidden.
        if(buildPoint > buildSkillPoint)
        {
            textBuildSkillPoint.text = string.Empty;
            for (i = 0; i < buildPoint; i++)
            {
                imagePoints[i].enabled = true;
            }
            for (; i < imagePoints.Length; i++)
            {
                imagePoints[i].enabled = false;
            }
        }
        else
        {
            textBuildSkillPoint.text = string.Empty + buildSkillPoint;
            for (i = 0; i < imagePoints.Length; i++)
            {
                imagePoints[i].enabled = false;
            }
        }


        // The preview unit is created through UnitManager for the given faction, then hidden and
        // parked at z -9 until a drag starts.
        unitShow = UnitManager.CreateSimpleUnitNoReg(true, unitName, 1, 0, faction);
        unitShow.gameObject.layer = 0;
        unitShow.gameObject.SetActive(false);
        unitShow.transform.position = new Vector3(0, 0, -9);
        unitShow.transform.up = Vector3.up;
        if (unitShow.shield != null)
        {
            unitShow.shield.gameObject.SetActive(false);
        }
        GameObject prefab = Resources.Load<GameObject>("Misc/UnitBuildCount");
        GameObject go = GameObject.Instantiate<GameObject>(prefab);
        textBuildCountOnUnit = go.GetComponent<TextMesh>();
        textBuildCountOnUnit.text = string.Empty;
        go.transform.SetParent(unitShow.transform);
        // The count label sits at 1.5 times the preview bound's max corner, at z -9.
        go.transform.localPosition = CibaMath.Z(unitShow.bound.max * 1.5f, -9);
    }

    void Start()
    {
    }

    public void OnDrag(PointerEventData data)
    {
        if (_state == State.Drag)
        {
            // Uses the same 400-unit upward offset and layer-28 lane test as the skill button.
            Vector3 pos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(data.position);
            Vector2 point = new Vector2(pos.x, pos.y + 400.0f);
            unitShow.transform.position = CibaMath.Z(new Vector3(point.x, point.y), -9);

            VS2BattleMain.instance.uiPlay.ShowChannelAreas();
            _curSelectWay = -1;
            Collider2D col = Physics2D.OverlapPoint(new Vector2(point.x, point.y), 1 << 28);
            if (col != null && col.GetComponent<VS2ChannelArea>())
            {
                col.GetComponent<VS2ChannelArea>().Highlight(true);
                _curSelectWay = col.GetComponent<VS2ChannelArea>().channelIdx;
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (_state == State.Drag)
        {
            if (_curSelectWay >= 0)
            {
                // The building receives the slot, the lane and the count; this button deducts no
                // cost itself.
                building.CreateUnit(unitIdx, _curSelectWay, _buildCount);
            }
            _buildCount = 0;
            unitShow.gameObject.SetActive(false);
            _state = State.None;
            VS2BattleMain.instance.uiPlay.HideChannelAreas();
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // A drag starts only after a press selected at least one unit; otherwise the state is
        // unchanged and pointer moves do nothing.
        if (_buildCount > 0)
        {
            _state = State.Drag;
            unitShow.gameObject.SetActive(true);
            textBuildCountOnUnit.text = _buildCount.ToString();
            Vector3 pos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(data.position);
            Vector2 point = new Vector2(pos.x, pos.y + 400.0f);
            unitShow.transform.position = CibaMath.Z(new Vector3(point.x, point.y), -9);
            _curSelectWay = -1;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (_state == State.SelectCount)
        {
            // A release arms the 0.5-second reset and stops the hold timers. A drag that starts
            // before the reset expires keeps the count, because the countdown runs only in
            // SelectCount.
            _pointerUpWaitTimer = 0.5f;
            _pressAddTimer = -1;
            _startPressTimer = -1;
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (_state == State.None)
        {
            // A first press needs enough of the paying pool for one unit. A boss cannot be
            // selected while IsExistSuper has found an active faction-1 object with its name.
            if(buildPoint > buildSkillPoint)
            {
                if(buildPoint <= building.point)
                {
                    _state = State.SelectCount;
                    _buildCount = 1;
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                    _pointerUpWaitTimer = -1;
                }
            }
            else
            {
                if(buildSkillPoint <= building.skillPoint)
                {
                    if(isBoss)
                    {
                        if(isExistSuper)
                        {

                        }
                        else
                        {
                            _state = State.SelectCount;
                            _buildCount = 1;
                            VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                            _pointerUpWaitTimer = -1;
                        }
                    }
                    else
                    {
                        _state = State.SelectCount;
                        _buildCount = 1;
                        VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                        _pointerUpWaitTimer = -1;
                    }
                }
            }

            // This runs even when the press was refused, so other buttons still lose their
            // selection; with _state still None, the hold timer set here has no effect.
            VS2BattleMain.instance.uiPlay.ClearState(this);
            _startPressTimer = 0.2f;
            _pressAddTimer = -1;
        }
        else if (_state == State.SelectCount)
        {
            if (buildPoint > buildSkillPoint)
            {
                // Each tap adds one unit if the total stays affordable. With buildPoint 2 and 7
                // points, counts 1, 2 and 3 are allowed, and a fourth would need 8.
                if ((_buildCount + 1) * buildPoint <= building.point)
                {
                    _buildCount++;
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                }
            }
            else
            {
                if ((_buildCount + 1) * buildSkillPoint <= building.skillPoint)
                {
                    _buildCount++;
                    VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                }
            }
            _pointerUpWaitTimer = -1;
            VS2BattleMain.instance.uiPlay.ClearState(this);
            _startPressTimer = 0.2f;
            _pressAddTimer = -1;
        }
    }

    /// <summary>
    /// Called by VS2BattlePlayUI for every other button. A drag in progress is cancelled, and its
    /// preview and lanes are hidden.
    /// </summary>
    public void ClearState()
    {
        if (_state == State.SelectCount)
        {
            _state = State.None;
            _buildCount = 0;
        }
        else if (_state == State.Drag)
        {
            _buildCount = 0;
            unitShow.gameObject.SetActive(false);
            _state = State.None;
            VS2BattleMain.instance.uiPlay.HideChannelAreas();
        }
    }

    public void IsExistSuper()
    {
        _findSuperTimer += Time.deltaTime;
        // GameObject.Find matches by name, so the boss check finds a spawned unit only if its
        // object is named unitName.
        if(_findSuperTimer > 0.33333f)
        {
            superUnit = GameObject.Find(unitName);
            if (superUnit != null && superUnit.activeSelf &&  superUnit.GetComponent<Unit>().faction == 1)
            {
                isExistSuper = true;
            }else
            {
                isExistSuper = false;
                superUnit = null;
            }
            _findSuperTimer = 0;
        }
    }

    void Update()
    {
        IsExistSuper();
        // IsExistSuper runs first, so the boss check keeps updating even when battle setup failed.
        if (VS2BattleMain.initFail)
        {
            return;
        }

        bool isGreenFrame = false;
        if (_state == State.SelectCount)
        {
            textBuildCount.text = _buildCount.ToString();
            isGreenFrame = true;

            if (_pointerUpWaitTimer > 0.0f)
            {
                _pointerUpWaitTimer -= Time.deltaTime;
                if (_pointerUpWaitTimer < 0.0f)
                {
                    _state = State.None;
                    _buildCount = 0;
                }
            }

            // Once the press has been held for 0.2 seconds, _pressAddTimer starts at 0 and adds
            // one affordable unit every 0.1 seconds. Holding for 0.55 seconds therefore adds about
            // three beyond the tap.
            if (_startPressTimer > 0.0f)
            {
                _startPressTimer -= Time.deltaTime;
                if (_startPressTimer < 0.0f)
                {
                    _startPressTimer = 0.0f;
                    _pressAddTimer = 0.0f;
                }
            }
            if (_pressAddTimer >= 0.0f)
            {
                _pressAddTimer += Time.deltaTime;
                if (_pressAddTimer > 0.1f)
                {
                    if (buildPoint > buildSkillPoint)
                    {
                        if ((_buildCount + 1) * buildPoint <= building.point)
                        {
                            _buildCount++;
                            VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                        }
                    }
                    else
                    {
                        if ((_buildCount + 1) * buildSkillPoint <= building.skillPoint)
                        {
                            _buildCount++;
                            VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                        }
                    }
                    _pressAddTimer = 0.0f;
                }
            }
        }
        else
        {
            textBuildCount.text = string.Empty;
        }

        if(_state == State.Drag)
        {
            isGreenFrame = true;
        }

        // Frame priority: an unaffordable unit shows the no-point frame, and for skill-pool units
        // so does a boss already on the field. Otherwise a selection or drag shows the dragging
        // sprite, and anything else shows normal.
        if (buildPoint > buildSkillPoint)
        {
            if (buildPoint > building.point)
            {
                imageFrame.sprite = spriteNoPoint;
            }
            else if (isGreenFrame)
            {
                imageFrame.sprite = spriteDragging;
            }
            else
            {
                imageFrame.sprite = spriteNormal;
            }
        }
        else
        {
            if (buildSkillPoint > building.skillPoint || isBoss && isExistSuper)
            {
                imageFrame.sprite = spriteNoPoint;
            }
            else if (isGreenFrame)
            {
                imageFrame.sprite = spriteDragging;
            }
            else
            {
                imageFrame.sprite = spriteNormal;
            }
        }
    }
}
