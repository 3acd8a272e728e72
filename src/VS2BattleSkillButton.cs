/*
 * Runs the battle skill button. Pressing casts a click-type skill at once. Dragging a unit-type or
 * position-type skill moves a preview 400 units above the pointer, lights the lane under it, and
 * casts on release. Both paths check that the skill is Ready and that the building holds enough
 * skill points, then deduct the cost before calling Cast. Init must run first, because it stores
 * the building and skill and creates the preview object that the drag handlers move. Each frame
 * Update shades the cooldown mask and frame from the skill state and the points held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class VS2BattleSkillButton : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Image imageIcon;
    public Image imageFrame;
    public Image imageCDMask;
    public Sprite spriteNormal;
    public Sprite spriteNoPoint;
    public Sprite spriteDragging;
    public Text textSkillPoint;

    VS2PlayerBuilding building;
    BaseSkill skill;


    /// <summary>
    /// The preview object is created in Init. Its first child is the radius circle for position
    /// casts and is hidden for other cast types.
    /// </summary>
    private GameObject skillCastShow;
    /// <summary>
    /// Set only when a drag starts on a Ready, affordable skill; the move and drop handlers act
    /// only while it is true.
    /// </summary>
    bool beginDrag = false;
    /// <summary>
    /// The lane under the pointer during a drag, or -1 when there is none; a drop with -1 casts
    /// nothing.
    /// </summary>
    int _curSelectWay = -1;

    public void Init(VS2PlayerBuilding building, BaseSkill skill, int faction)
    {
        this.building = building;
        this.skill = skill;
        if (skill != null)
        {
            string icon = "GUI/SkillIcon/" + skill.name;
            imageIcon.sprite = Resources.Load<Sprite>(icon);
            textSkillPoint.text = skill.skillPoint.ToString();
        }
        else
        {
            // With no skill the button shows the placeholder icon and no cost, and every input
            // handler then returns early.
            string icon = "GUI/SkillIcon/No";
            imageIcon.sprite = Resources.Load<Sprite>(icon);
            textSkillPoint.text = string.Empty;
        }

        GameObject prefab = Resources.Load<GameObject>("Misc/SkillCastShow");
        skillCastShow = GameObject.Instantiate(prefab);
        skillCastShow.gameObject.layer = 0;
        skillCastShow.gameObject.SetActive(false);
        skillCastShow.transform.position = new Vector3(0, 0, -9);
        skillCastShow.transform.up = Vector3.up;
        if (skill != null)
        {
            if (skill.castType == BaseSkill.CastType.Position)
            {
                // The first child is scaled to castRadius on x and y, so a larger radius draws a
                // larger circle.
                skillCastShow.transform.GetChild(0).transform.localScale = new Vector3(skill.castRadius, skill.castRadius, 1);
            }
            else
            {
                skillCastShow.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
    }

    public void OnDrag(PointerEventData data)
    {
        if (skill == null)
        {
            return;
        }

        if (beginDrag)
        {
            if (skill.castType == BaseSkill.CastType.Unit || skill.castType == BaseSkill.CastType.Position)
            {
                Vector3 pos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(data.position);
                // The preview sits 400 world units above the pointer, and this same offset point
                // is used for the lane hit test.
                Vector2 point = new Vector2(pos.x, pos.y + 400.0f);
                skillCastShow.transform.position = CibaMath.Z(new Vector3(point.x, point.y), -9);

                VS2BattleMain.instance.uiPlay.ShowChannelAreas();
                _curSelectWay = -1;
                // Only colliders on layer 28 are tested, and a hit counts as a lane only if it
                // carries a VS2ChannelArea.
                Collider2D col = Physics2D.OverlapPoint(new Vector2(point.x, point.y), 1 << 28);
                if (col != null && col.GetComponent<VS2ChannelArea>())
                {
                    col.GetComponent<VS2ChannelArea>().Highlight(true);
                    _curSelectWay = col.GetComponent<VS2ChannelArea>().channelIdx;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (skill == null)
        {
            data.dragging = false;
            return;
        }

        // Points are checked again on drop because they may have been spent while dragging. A
        // drag that began still puts its preview and lane areas away below, casting nothing.
        if (skill.skillPoint > building.skillPoint && !beginDrag)
        {
            data.dragging = false;
            return;
        }

        if (beginDrag)
        {
            if (skill.castType == BaseSkill.CastType.Unit || skill.castType == BaseSkill.CastType.Position)
            {
                Vector3 pos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(data.position);
                Vector2 point = new Vector2(pos.x, pos.y + 400.0f);
                skillCastShow.transform.position = CibaMath.Z(new Vector3(point.x, point.y), -9);

                if (skill.skillPoint <= building.skillPoint)
                {
                    if (_curSelectWay >= 0)
                    {
                        // The cost is deducted before Cast and only when a lane was found, so a
                        // drop outside all lanes keeps the points.
                        building.skillPoint -= skill.skillPoint;
                        if (skill.castType == BaseSkill.CastType.Unit)
                        {
                            // Unit casts take the lane index, while position casts take the offset
                            // world point, which matches the preview position apart from z.
                            skill.castChannel = _curSelectWay;
                        }
                        else
                        {
                            skill.castPosition = pos + new Vector3(0, 400.0f, 0);
                        }
                        skill.Cast();
                    }
                }

                // The preview and the lanes are put away whether or not the cast happened.
                skillCastShow.gameObject.SetActive(false);
                VS2BattleMain.instance.uiPlay.HideChannelAreas();
            }
        }
        beginDrag = false;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (skill == null)
        {
            data.dragging = false;
            return;
        }

        // The drag is refused when points are short, so no preview appears.
        if (skill.skillPoint > building.skillPoint)
        {
            data.dragging = false;
            return;
        }

        if (skill.GetSkillState() == SkillState.Ready)
        {
            if (skill.castType == BaseSkill.CastType.Unit || skill.castType == BaseSkill.CastType.Position)
            {
                //start drag and show castShow area
                skillCastShow.gameObject.SetActive(true);
                Vector3 pos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(data.position);
                Vector2 point = new Vector2(pos.x, pos.y + 400.0f);
                skillCastShow.transform.position = CibaMath.Z(new Vector3(point.x, point.y), -9);
                _curSelectWay = -1;
            }
            // Set for any Ready skill, click type included; for a click-type skill the drop only
            // resets this flag.
            beginDrag = true;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (skill == null)
        {
            return;
        }

        if (skill.skillPoint > building.skillPoint)
        {
            return;
        }

        if (skill.GetSkillState() == SkillState.Ready)
        {
            // Click-type skills cast on press with no drag, while the other types wait for a drop.
            if (skill.castType == BaseSkill.CastType.Click)
            {
                if (skill.skillPoint <= building.skillPoint)
                {
                    building.skillPoint -= skill.skillPoint;
                    skill.Cast();
                }
            }
        }
    }

    void Update()
    {
        if (skill != null)
        {
            // The mask fill follows GetLeftRatio. When Ready, the mask is yellow for Click and
            // Passive modes and cyan for other modes; otherwise it is grey.
            imageCDMask.fillAmount = skill.GetLeftRatio();
            if (skill.GetSkillState() == SkillState.Ready)
            {
                if (skill.mode == SkillMode.Click || skill.mode == SkillMode.Passive)
                {
                    imageCDMask.color = new Color(1, 1, 0, 0.4f);
                }
                else
                {
                    imageCDMask.color = new Color(0, 1, 1, 0.6f);
                }
            }
            else
            {
                imageCDMask.color = new Color(0.2f, 0.2f, 0.2f, 0.6f);
            }
        }

        // && binds before ||, so the no-point frame with a full mask shows when there is no skill,
        // or when the skill is Ready but unaffordable. Cooldown also shows the no-point frame but
        // keeps the cooldown fill.
        if (skill == null || skill.GetSkillState() == SkillState.Ready && skill.skillPoint > building.skillPoint)
        {
            imageFrame.sprite = spriteNoPoint;
            imageCDMask.fillAmount = 1;
        }
        else if (skill.GetSkillState() == SkillState.Cooldown)
        {
            imageFrame.sprite = spriteNoPoint;
        }
        else
        {
            imageFrame.sprite = spriteNormal;
        }
    }
}
