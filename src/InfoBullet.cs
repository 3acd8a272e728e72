/*
 * Holds bullet definitions loaded from XML. Init reads every asset under Data/Info/Bullet once,
 * names each entry after its asset, and stores it both in a name-keyed dictionary and in the types
 * list. Get then looks entries up by name. Init must run before Get, because the dictionary is
 * null until then.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using System;

[XmlRoot("Bullet")]
public class InfoBullet
{
    [XmlIgnore]
    public string name;

    [XmlElement("ModelRef")]
    public InfoModelRef modelRef;

    [XmlElement("ModelStyleRef")]
    public InfoModelStyleRef modelStyleRef;

    [XmlElement("Controller")]
    public InfoController infoController = new InfoController();

    [XmlElement("Param")]
    public Param param = new Param();

    private void _Init()
    {
        
    }
    /************************************************************
	 * 静态部分
	 * *********************************************************/
    private static Dictionary<string, InfoBullet> _dict;
    public static List<string> types;
    
	public static void Init()
	{
		// Repeat calls return at once, so assets are loaded only on the first call.
		if(_dict != null) return;
        
		_dict = new Dictionary<string, InfoBullet>();
        
        types = new List<string>();

        CibaXmlSerialize.LoadAllFromAsset<InfoBullet>("Data/Info/Bullet", delegate(string name, InfoBullet info)
        {
            try
            {
                info.name = name;
                info._Init();

                types.Add(name);
                _dict.Add(name, info);
            }
            catch (Exception)
            {
                Debug.LogError("Info/Bullet/" + name + " has some error");
            }
        });
    }

    public static InfoBullet Get(string name)
    {
        InfoBullet retObj;
        if (_dict.TryGetValue(name, out retObj))
        {
            return retObj;
        }

        // An unknown name is logged and gives null, so callers must check the result.
        Debug.LogError("Get info fail: " + name);
        return null;
    }
}
