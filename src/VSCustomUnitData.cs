using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The player's custom units: one unit doc each, saved as Unit/&lt;id&gt; under the save path.
/// The ids are read from those files at load, in ascending order.
/// </summary>
public class VSCustomUnitData
{
    const string dirname = "Unit";

    public List<int> unitIdList = new List<int>();

    Dictionary<int, XmlDocument> _docs = new Dictionary<int, XmlDocument>();

    public static VSCustomUnitData Load()
    {
        VSCustomUnitData data = new VSCustomUnitData();
        foreach (string file in CibaXmlFile.GetFileNameInSavePath(dirname))
        {
            int id;
            if (int.TryParse(Path.GetFileName(file), out id))
            {
                data.unitIdList.Add(id);
            }
        }
        data.unitIdList.Sort();
        return data;
    }

    /// <summary>
    /// The next free id, one above the highest in use.
    /// </summary>
    public int GenUnitId()
    {
        return unitIdList.Count == 0 ? 1 : unitIdList[unitIdList.Count - 1] + 1;
    }

    public void NewUnitAndSaveDoc(int unitId, XmlDocument doc)
    {
        if (!unitIdList.Contains(unitId))
        {
            unitIdList.Add(unitId);
            unitIdList.Sort();
        }
        SaveUnitDoc(unitId, doc);
    }

    public void SaveUnitDoc(int unitId, XmlDocument doc)
    {
        _docs[unitId] = doc;
        CibaXmlLoad.SaveToSavePath(doc, dirname + "/" + unitId);
    }

    public XmlDocument GetUnitDoc(int unitId)
    {
        XmlDocument doc;
        if (!_docs.TryGetValue(unitId, out doc))
        {
            doc = CibaXmlLoad.LoadFromSavePath(dirname + "/" + unitId);
            _docs.Add(unitId, doc);
        }
        return doc;
    }

    public string GetNickName(int unitId)
    {
        return CibaXmlUtils.ReadAttrStr((XmlElement)GetUnitDoc(unitId).SelectSingleNode("Unit/Data"), "nickName");
    }
}
