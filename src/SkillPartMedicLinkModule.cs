/*
 * Trigger-cast skill that owns a fixed pool of MedicLink objects, created at init and parented to
 * the unit's MedicPoint or to the unit itself. Every 0.25 seconds in battle it scans the units in
 * its own player and channel list that lie within 90% of the radius and carry no MedicLink buff.
 * It first points links that are not healing at the nearest damaged units. It then points links
 * that are not linked at all at full-hp units, highest y first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SkillPartMedicLinkModule : Skill
{
	public int hpRecoverPerSec;
	public float radius;
	public int count;

	/// <summary>
	/// Accumulates frame time so the scan runs at most once every 0.25 seconds.
	/// </summary>
	private float timer = 0f;

	private List<MedicLink> links = new List<MedicLink>();

	/// <summary>
	/// Scratch lists reused across scans and cleared before each one, so no new lists are made per
	/// scan.
	/// </summary>
	private List<UnitAndDis> __tempNeedMedic = new List<UnitAndDis>();
	private List<UnitAndDis> __tempCanLink = new List<UnitAndDis>();
	private struct UnitAndDis
	{
		public Unit unit;
		public float dis;

		public UnitAndDis(Unit u, float d)
		{
			unit = u;
			dis = d;
		}
	}
	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
	}

	protected override void OnInit(XmlElement skillNode, XmlElement skillBaseAttrNode, XmlElement skillLevelUpAddNode, XmlElement skillStarUpAddNode, SkillAttrCharGain attrCharGain)
	{
		mode = SkillMode.TriggerCast;
		// The value is base + per-level add * (level - 1) + per-star add * star, truncated to int.
		// For example, 10 + 2 * (3 - 1) + 5 * 1 = 19.
		hpRecoverPerSec = (int)(CibaXmlUtils.ReadAttrFloat(skillBaseAttrNode, "hpRecoverPerSec", 0.0f) + CibaXmlUtils.ReadAttrFloat(skillLevelUpAddNode, "hpRecoverPerSec", 0.0f) * (level - 1) + CibaXmlUtils.ReadAttrFloat(skillStarUpAddNode, "hpRecoverPerSec", 0.0f) * star);
		if (attrCharGain != null)
		{
			hpRecoverPerSec += attrCharGain.GetAttrGainInt("hpRecoverPerSec", hpRecoverPerSec);
		}
		radius = CibaXmlUtils.ReadAttrFloat(skillBaseAttrNode, "radius", 0f);
		count = CibaXmlUtils.ReadAttrInt(skillBaseAttrNode, "count", 0);

		Transform medicTrans = unit.transform.Find("MedicPoint");
		if (medicTrans == null)
		{
			medicTrans = unit.transform;
		}

		for (int i = 0; i < count; i++)
		{
			// The count links are created once here; later updates only relink them.
			GameObject medicGO = BulletManager.CreateUnmanaged("MedicLink", unit);
			medicGO.transform.parent = medicTrans;
			medicGO.transform.localPosition = new Vector3(0, 0f, -0.1f);
			var medicLink = medicGO.GetComponent<MedicLink>();
			links.Add(medicLink);
			medicLink.Init(unit, hpRecoverPerSec, radius);
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();

		VSUnitAI ai = unit.GetComponent<VSUnitAI>();
		if (ai == null)
		{
			return;
		}

		if (!Common.isInBattle || VS2BattleMain.instance == null)
		{
			return;
		}

		timer += Time.deltaTime;
		if (timer < 0.25f)
		{
			return;
		}
		timer = 0f;

		CibaLinkedList<VSUnitAI> cll = VS2BattleMain.instance.chlUnits[ai.player][ai.channel];
		// leftCount is the number of links not currently healing. Nothing is scanned when all of
		// them are busy.
		int leftCount = count;
		for (int i = 0; i < links.Count; i++)
		{
			if (links[i].inMedic)
			{
				leftCount--;
			}
		}
		if (leftCount > 0)
		{
			__tempNeedMedic.Clear();
			__tempCanLink.Clear();
			foreach (VSUnitAI partner in cll)
			{
				if (partner == null || partner.unit == null || !partner.unit.isValid)
				{
					continue;
				}

				// Units more than 2000 from zero on y are skipped.
				if (Mathf.Abs(partner.unit.position.y) > 2000f)
				{
					continue;
				}
				if (partner.unit != unit)
				{
					Vector2 off = partner.unit.position - unit.position;
					float dis = off.sqrMagnitude;
					// Squared distances are compared, so 0.81 of radius squared means within 0.9
					// of the radius. For example, radius 10 admits a dis under 81, that is, closer
					// than 9.
					if (dis < radius * radius * 0.81f)
					{
						// Units already carrying a MedicLink buff are skipped.
						Buff buff = partner.unit.buffList.Get("MedicLink");

						if (buff == null)
						{
							if (partner.unit.curHp < partner.unit.hp)
							{
								__tempNeedMedic.Add(new UnitAndDis(partner.unit, dis));
							}
							else
							{
								__tempCanLink.Add(new UnitAndDis(partner.unit, dis));
							}
						}
					}
				}
			}

			if (__tempNeedMedic.Count > 0)
			{
				__tempNeedMedic.Sort((x, y) => { return x.dis.CompareTo(y.dis); });

				for (int i = 0; i < links.Count; i++)
				{
					if (!links[i].inMedic)
					{
						// A link that is linked but not healing is released before it is pointed
						// at a damaged unit.
						if (links[i].inLink)
						{
							links[i].EndLink();
						}
						links[i].Link(__tempNeedMedic[0].unit);
						__tempNeedMedic.RemoveAt(0);
						leftCount--;
						if (leftCount == 0 || __tempNeedMedic.Count == 0)
						{
							break;
						}
					}
				}
			}

			// The second pass counts links not linked at all. These go to full-hp units, sorted by
			// y from highest to lowest.
			int leftCount2 = count;
			for (int i = 0; i < links.Count; i++)
			{
				if (links[i].inLink)
				{
					leftCount2--;
				}
			}

			if (leftCount2 > 0 && __tempCanLink.Count > 0)
			{
				__tempCanLink.Sort((x, y) =>
			   {
				   return y.unit.position.y.CompareTo(x.unit.position.y);
			   });

				for (int i = 0; i < links.Count; i++)
				{
					if (!links[i].inLink)
					{
						links[i].Link(__tempCanLink[0].unit);
						__tempCanLink.RemoveAt(0);
						leftCount--;
						if (leftCount == 0 || __tempCanLink.Count == 0)
						{
							break;
						}
					}
				}
			}
		}
	}
}
