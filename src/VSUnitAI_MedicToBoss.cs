using UnityEngine;

/// <summary>
/// The controller of a medic tied to a boss in another lane: it keeps level with the boss in its
/// own lane and holds a heal link on it, at the rate and reach of its PartMedicLinkModule, while
/// the boss lives; without its boss it fights as any unit does.
/// </summary>
public class VSUnitAI_MedicToBoss : VSUnitAI
{
    Unit _boss;
    MedicLink _link;

    public void SetBoss(Unit boss)
    {
        _boss = boss;
        SkillPartMedicLinkModule skill = (SkillPartMedicLinkModule)unit.skillList.Get("PartMedicLinkModule");
        _link = BulletManager.CreateUnmanaged("MedicLink", unit).GetComponent<MedicLink>();
        _link.transform.parent = unit.transform;
        _link.transform.localPosition = new Vector3(0, 0f, -0.1f);
        _link.Init(unit, skill.hpRecoverPerSec, skill.radius);
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        if (_boss == null || !_boss.isValid)
        {
            return base.CmdUpdate_VSMove(cmd, firstIn);
        }
        unit.MoveTo(new Vector3(unit.position.x, _boss.position.y, 1f));
        if (!_link.inLink)
        {
            _link.Link(_boss);
        }
        return true;
    }
}
