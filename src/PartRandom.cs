/*
 * Builds random PartData. Most overloads pick a random fragment type, then a part name from
 * PartDefine's weighted table for it, and a quality from PartQuality, before calling
 * CreatePart(name, quality). That method spends a point budget set by quality on weighted drop
 * entries from the part's drop node, adding characteristics or skills. It stores valueRate, the
 * spent cost weighted by each random roll and divided by the budget.
 */
using UnityEngine;
using System;
using System.Xml;

public class PartRandom
{
	// 便于建造，和随机物资
	public static PartData CreatePartLowMF()
	{
		PartFragmentType ft = PartFragmentTypeHelper.Random();
		string partName = PartDefine.weFragmentRandom[ft].Get();
		int quality = PartQuality.RandomLowMF();
		return CreatePart(partName, quality);
	}

	// 随机创建掉落
	public static PartData CreatePart()
	{
		PartFragmentType ft = PartFragmentTypeHelper.Random();
		string partName = PartDefine.weFragmentRandom[ft].Get();
		int quality = PartQuality.Random();
		return CreatePart(partName, quality);
	}

	public static PartData CreatePart(int q)
	{
		PartFragmentType ft = PartFragmentTypeHelper.Random();
		string partName = PartDefine.weFragmentRandom[ft].Get();
		return CreatePart(partName, q);
	}

	// 随机创建掉落，质量更高
	public static PartData CreatePartHighQuality()
	{
		PartFragmentType ft = PartFragmentTypeHelper.Random();
		string partName = PartDefine.weFragmentRandom[ft].Get();
		int quality = PartQuality.RandomHighQuality();
		return CreatePart(partName, quality);
	}

	// 以片段类型创建物资
	public static PartData CreatePart(PartFragmentType ft)
	{
		string partName = PartDefine.weFragmentRandom[ft].Get();
		int quality = PartQuality.Random();
		return CreatePart(partName, quality);
	}

	// 以片段类型创建物资
	public static PartData CreatePart(PartFragmentType ft, int quality)
	{
		string partName = PartDefine.weFragmentRandom[ft].Get();
		return CreatePart(partName, quality);
	}

    public static PartData CreatePartQ0(string partName)
    {
        // A quality-0 part with no rolled stats and valueRate 1; it does not read the drop node.
        if (!PartDefine.Exists(partName))
        {
            Debug.LogError("partDefine is not exists: " + partName);
            return null;
        }

        PartData part = new PartData();
        part.quality = 0;
        part.name = partName;
        part.id = 0;
        part.level = 1;
        part.star = 0;
        part.sub = PartDefine.GetSub(partName);
        part.installOn = 0;
        part.valueRate = 1f;

        return part;
    }

	// 随机掉落生成算法
	public static PartData CreatePart(string partName, int quality)
	{
		if(!PartDefine.Exists(partName))
		{
			Debug.LogError("partDefine is not exists: " + partName);
			return null;
		}

		PartData part = new PartData();

		part.quality = quality;
		part.name = partName;
		part.id = 0;
		part.level = 1;
		part.star = 0;
		part.sub = PartDefine.GetSub(partName);
		part.installOn = 0;

		// Budget by quality: qualities 0 to 4 give 0, 2, 4, 6 or 8 points, and any other quality
		// throws when indexing.
		int[] ns = new int[] {0, 2, 4, 6, 8};
		int orginPoint = ns[quality];
		int point = orginPoint;
        float rate = 0f;

		XmlElement dropNode = PartDefine.GetDropNode(partName);
		if(dropNode == null)
		{
			Debug.LogError("[_CreatePart] not found in " + partName);
			return null;
		}

		CibaWeightEvent<XmlElement> we = new CibaWeightEvent<XmlElement>();

		// The candidate pool is rebuilt each pass, because the points left and the skills already
		// taken change which entries are allowed.
		while(point > 0)
		{
			we.Clear();

			foreach(XmlElement node in dropNode.ChildNodes)
			{
				int p = CibaXmlUtils.ReadAttrInt(node, "point", 1);
				int c = CibaXmlUtils.ReadAttrInt(node, "condition", 1);
				float w = CibaXmlUtils.ReadAttrFloat(node, "weight", 1f);
				string t = CibaXmlUtils.ReadAttrStr(node, "type", string.Empty);

				if(t == "skill")
				{
					// A skill already on the part is skipped, so each skill appears at most once
					// per part.
					if(part.skillList.FindIndex((SkillData s) => { return s.name == node.Name;}) >= 0)
					{
						continue;
					}
				}

				// An entry qualifies only if its cost fits the points left and its condition does
				// not exceed quality; point and condition default to 1, and weight to 1.
				if(point >= p && quality >= c)
				{
					we.AddEvent(node, w);
				}
			}

			// If nothing fits, the whole part fails and null is returned; for example, this
			// happens when only 2-point entries remain and 1 point is left.
			if(we.Count == 0)
			{
				Debug.LogError("[_CreatePart] no valid drop found " + partName + "-" + orginPoint + "-" + point);
				return null;
			}

			XmlElement n = we.Get();
			string t2 = CibaXmlUtils.ReadAttrStr(n, "type", string.Empty);
			int p2 = CibaXmlUtils.ReadAttrInt(n, "point", 1);

			if(t2 == "char")
			{
				float baseValue = CibaXmlUtils.ReadAttrFloat(n, "base", 0f);
				float levelUpAdd = CibaXmlUtils.ReadAttrFloat(n, "levelUpAdd", 0f);
				float starUpAdd = CibaXmlUtils.ReadAttrFloat(n, "starUpAdd", 0f);
				CharScope charScope = CibaXmlUtils.ReadAttrEnum<CharScope>(n, "scope", CharScope.Self);
				string targetName = CibaXmlUtils.ReadAttrStr(n, "targetName");
				string targetAttr = CibaXmlUtils.ReadAttrStr(n, "targetAttr");

				int pos = part.charList.FindIndex((Characteristic c) => { return c.type.ToString() == n.Name; });
				CharType charType = (CharType)Enum.Parse(typeof(CharType), n.Name);

                // One roll between 0.75 and 1.25 scales the base, level-up and star-up values of
                // this pick and its share of rate.
                float a = CibaRandom.Range(0.75f, 1.25f);

                // ★ Ver0.8 特性在创造时，要考虑调整系数，有些数值越大越好
                baseValue = CharTypeValueHelper.Factor(charType, baseValue, a);

                // 小于x.xx的随缘取整
                levelUpAdd = Mathf.RoundToInt(levelUpAdd * a * 100f) / 100f;
                // Level-up and star-up values are kept to two decimals; for example, 0.5 with a
                // roll of 1.1 gives 0.55.
                starUpAdd = Mathf.RoundToInt(starUpAdd * a * 100f) / 100f;

                // A characteristic adds its cost times the roll to rate, while a skill adds its
                // cost unscaled.
                rate += p2 * a;

				// Types numbered 10101 and above are always added as new entries; lower types
				// stack onto an existing entry of the same type, keeping its scope and targets.
				if((int)charType >= 10101 || pos == -1)
				{
					Characteristic c = new Characteristic(
						null, charType, baseValue, levelUpAdd, starUpAdd, 
						charScope, string.Empty, targetName, targetAttr);

					part.charList.Add(c);
				} 
				else 
				{
					Characteristic c = part.charList[pos];
					c.valueBase += baseValue;
					c.valueLevelUpAdd += levelUpAdd;
					c.valueStarUpAdd += starUpAdd;

					part.charList[pos] = c;
				}
			} 
			else if (t2 == "skill")
			{
				rate += p2;
				int levelAdd = CibaXmlUtils.ReadAttrInt(n, "levelAdd", 0);
				int starAdd = CibaXmlUtils.ReadAttrInt(n, "starAdd", 0);
				part.skillList.Add(new SkillData() { name = n.Name, levelAdd = levelAdd, starAdd = starAdd });
			}

			point -= p2;
		}

		// Quality 0 has no budget, so no picks run and valueRate is fixed at 1.
		if(orginPoint == 0)
		{
			rate = 1f;
		}
		else
		{
			// For example, a budget of 4 spent on two 2-point characteristics rolled 0.9 and 1.2
			// gives (1.8 + 2.4) / 4 = 1.05.
			rate = Mathf.Round(rate / orginPoint * 100f) / 100f;
		}
		part.valueRate = rate;

		return part;
	}
}
