using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// A dictionary kept in XML as one element for each value, keyed by the element's name attribute:
/// &lt;Root&gt;&lt;Item name=".."&gt;..&lt;/Item&gt;&lt;/Root&gt;, whatever the root's name. The values' class gives
/// the element its name.
/// </summary>
[XmlSchemaProvider(null, IsAny = true)]
public class AlralioXmlDictionary_Item<T> : Dictionary<string, T>, IXmlSerializable
{
    static XmlSerializer _serializer;

    static XmlSerializer serializer
    {
        get
        {
            if (_serializer == null)
                _serializer = new XmlSerializer(typeof(T));
            return _serializer;
        }
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        bool empty = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (empty)
            return;
        reader.MoveToContent();
        while (reader.NodeType == XmlNodeType.Element)
        {
            string key = reader.GetAttribute("name");
            this[key] = (T)serializer.Deserialize(reader);
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        XmlSerializerNamespaces none = new XmlSerializerNamespaces();
        none.Add(string.Empty, string.Empty);
        foreach (T one in Values)
        {
            serializer.Serialize(writer, one, none);
        }
    }
}
