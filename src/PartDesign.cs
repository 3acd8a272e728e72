/*
 * Handles part blueprints. PartDesignDefine.Init loads every PartDesign asset from five folders
 * once, clamps level and star, and fills a missing part name from the asset name. It also adds
 * each blueprint that has positive weight and is not Selfdst to weighted random tables by type,
 * sub-type, fragment type and overall. Create copies a stored blueprint, cloning its costs and
 * part data so the copy can change without touching the template. CreateRandom builds a blueprint
 * around a random high-quality part, with costs chosen by that part's quality.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 配件设计图
/// 决定了该配件的内容和成本
/// </summary>
[XmlRoot("PartDesign")]
public class PartDesign
{
	[XmlAttribute]
	public bool isSpecial;

	[XmlAttribute]
	public float weight;

	[XmlElement("ProductCost")]
	public ProductCost productCost;
	[XmlElement("BillPurchaseCost")]
	public BillPurchaseCost billPurchaseCost;

	[XmlElement("PartData")]
	public PartData partData;

	public PartDesign () { }

	/// <summary>
	/// Costs are cloned or set to null to match the template; partData is cloned without a null
	/// check, and weight is not copied.
	/// </summary>
	public void CopyFromDefine(PartDesign define)
	{
		isSpecial = define.isSpecial;
		if(define.productCost != null)
		{
			productCost = define.productCost.Clone ();
		}
		else
		{
			productCost = null;
		}

		if(define.billPurchaseCost != null)
		{
			billPurchaseCost = define.billPurchaseCost.Clone ();
		}
		else
		{
			billPurchaseCost = null;
		}

		partData = define.partData.Clone ();
	}

	// 随机武装调用
	public static PartDesign CreateRandom()
	{
		PartDesign factory = new PartDesign();
		factory.isSpecial = false; 

		// The part's quality indexes both config cost tables, so each table needs an entry for
		// every quality the high-quality roll can give.
		PartData data = factory.partData = PartRandom.CreatePartHighQuality();

		// Time and production point costs come from the quality table; only the money cost is
		// computed from the part itself.
		factory.productCost = new ProductCost() 
		{
			day = VSConfig._.partDesignRandomProductCost[data.quality].day, 
			hour = VSConfig._.partDesignRandomProductCost[data.quality].hour, 
			min = VSConfig._.partDesignRandomProductCost[data.quality].min, 
			sec = VSConfig._.partDesignRandomProductCost[data.quality].sec, 
			productPointCost = VSConfig._.partDesignRandomProductCost[data.quality].productPointCost,
			moneyCost = VSConst.GetPartDesignRandomProductMoneyCost(data)
		};

		factory.billPurchaseCost = new BillPurchaseCost() 
		{
			billCost = VSConfig._.partDesignRandomBillPurchaseCost[data.quality].billCost, 
		};

		return factory;
	}

    // 通过名字获得实例
    public static PartDesign Create(string name)
    {
		// For an unknown name, Get logs and returns null, and CopyFromDefine then throws on it.
		PartDesign define = PartDesignDefine.Get (name);
		PartDesign factory = new PartDesign();

		factory.CopyFromDefine (define);

		return factory;
    }

	// 主要用于预览模式
	public static PartData CreatePartData(string name)
	{
		PartDesign define = PartDesignDefine.Get (name);
		// Only a clone of the part data is returned, so a preview cannot alter the stored
		// blueprint.
		return define.partData.Clone ();
	}
}

public class PartDesignDefine
{
	private static Dictionary<string, PartDesign> _dict;

	public static Dictionary<PartType, CibaWeightEvent<string>> weTypeRandom;
	public static Dictionary<PartSub, CibaWeightEvent<string>> weSubRandom;
	public static Dictionary<PartFragmentType, CibaWeightEvent<string>> weFragmentRandom;
    public static CibaWeightEvent<string> weAll;

	private static string[] partPaths = new string[] {
		"Armor", "Module", "MainFrame", "Weapon", "ShieldGen"
	};

	public static void Init()
	{
		if(_dict != null) return;

        _dict = new Dictionary<string, PartDesign>();
        weTypeRandom = new Dictionary<PartType, CibaWeightEvent<string>>();
        weSubRandom = new Dictionary<PartSub, CibaWeightEvent<string>>();
        weFragmentRandom = new Dictionary<PartFragmentType, CibaWeightEvent<string>>();

        weAll = new CibaWeightEvent<string>();
        
		for (int i = 0; i < partPaths.Length; i++)
		{
			string path = "Data/Define/PartDesign/" + partPaths[i];

			CibaXmlSerialize.LoadAllFromAsset<PartDesign>(path, delegate(string name, PartDesign info)
			{
				// Level below 1 is raised to 1 and a negative star to 0 before the blueprint is
				// stored.
				if(info.partData.level < 1)
				{
					info.partData.level = 1;
				}

				if(info.partData.star < 0)
				{
					info.partData.star = 0;
				}

				// Both branches fall back to the asset name; only non-special blueprints, which
				// are treated as templates, log an error when they do.
				if (info.isSpecial) {
					if(info.partData.name == null || info.partData.name == string.Empty)
					{
						info.partData.name = name;
					}
				} else {
					if(info.partData.name == null || info.partData.name == string.Empty)
					{
						Debug.LogError ("[" + name + "] is a template but with no name");
						info.partData.name = name;
					}
				}

				try
                {
					// A duplicate asset name throws here and is logged, and that blueprint is then
					// left out of the random tables.
					_dict.Add(name, info);

					XmlElement node = PartDefine.GetPartNode(info.partData.name);
					float weight = info.weight;
					// The type defaults to MainFrame and the sub-type to _Error when the part node
					// lacks the attribute.
					PartType type = CibaXmlUtils.ReadAttrEnum<PartType>(node, "type", PartType.MainFrame);
					PartSub sub = CibaXmlUtils.ReadAttrEnum<PartSub>(node, "sub", PartSub._Error);
					PartFragmentType fragmentType = PartFragmentTypeHelper.SubToFragmentType(sub);

					// A weight near zero, for example 0 or 1e-6, keeps a blueprint reachable by
					// name but never picked at random.
					if(weight > 1e-5f && type != PartType.Selfdst)
					{
						CibaWeightEvent<string> we;
						if(!weTypeRandom.TryGetValue(type, out we))
						{
							we = new CibaWeightEvent<string>();
							weTypeRandom.Add(type, we);
						}
						we.AddEvent(name, weight);

						if(!weSubRandom.TryGetValue(sub, out we))
						{
							we = new CibaWeightEvent<string>();
							weSubRandom.Add(sub, we);
						}
						we.AddEvent(name, weight);

						if(!weFragmentRandom.TryGetValue(fragmentType, out we))
						{
							we = new CibaWeightEvent<string>();
							weFragmentRandom.Add(fragmentType, we);
						}
						we.AddEvent(name, weight);

                        weAll.AddEvent(name, weight);
					}
				}
                catch (Exception)
                {
					Debug.LogError("SpecialPartDesign/" + name + " has some error");					
				}
			});
		}
	}

	public static PartDesign Get(string name)
	{
        PartDesign retObj;
        if (_dict.TryGetValue(name, out retObj))
        {
            return retObj;
        }

        Debug.LogError("Get info fail: " + name);
        return null;
	}

	public static string Random()
	{
		// Picks a blueprint name from all weighted entries, so Init must have run.
		return weAll.Get();
	}
}
