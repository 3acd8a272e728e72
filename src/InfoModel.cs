/*
 * Loads model definitions once from XML assets under Data/Info/Model, keying each as folder plus
 * asset name. Each entry's prefab is loaded from Resources under Model/. Get logs and returns null
 * for unknown names, while GetIfHas returns null without logging; both require Init to have run.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

[XmlRoot("Model")]
public class InfoModel
{
	[XmlIgnore]
	public string name;

	public static List<string> types;

	private static Dictionary<string, InfoModel> _dict;

	[XmlElement("ModelBasic")]
	public InfoModelBasic infoBasic = new InfoModelBasic();

	[XmlElement("Param")]
	public Param param = new Param();

	public InfoModel () { }

	public static void Init()
	{
		if(_dict != null) return;

		string[] paths = new string[] {
			"Bullet"
		};

		_dict = new Dictionary<string, InfoModel>();
		types = new List<string>();

		for(int i=0; i<paths.Length; i++)
		{
			CibaXmlSerialize.LoadAllFromAsset<InfoModel>("Data/Info/Model/" + paths[i], delegate(string name, InfoModel info)
			{
				try
                {
					// For example, an asset named X in the Bullet folder is stored and listed as
					// Bullet/X.
					string n = paths[i] + "/" + name;
					info.name = n;
					// A missing prefab is logged, but the entry is still registered with a null
					// prefabType.
					info.infoBasic.prefabType = Resources.Load<GameObject>("Model/" + info.infoBasic.prefab);
					if(info.infoBasic.prefabType == null)
					{
						Debug.LogError("Info/Model/" + paths[i] + "/" + name + " prefab no found");
					}
					types.Add(n);
					_dict.Add(n, info);
				}
                catch (Exception)
                {
					Debug.LogError("Info/Model/" + paths[i] + "/" + name + " has some error");					
				}
			});
		}
	}
	
	public static InfoModel Get(string name)
	{
        InfoModel retObj;
        if (_dict.TryGetValue(name, out retObj))
        {
            return retObj;
        }

        Debug.LogError("Get info fail: " + name);
        return null;
	}

	/// <summary>
	/// 存在就取，不存在就算了
	/// </summary>
	public static InfoModel GetIfHas(string name)
	{
		InfoModel retObj;
		if (_dict.TryGetValue(name, out retObj))
		{
			return retObj;
		}

		return null;
	}
}
