/*
 * Turns a dictionary of items to and from XML through IXmlSerializable. The caller's serializer
 * hands over the reader on the dictionary's element, and each value is written and read by a
 * serializer of T whose root element is named itemName.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Items keyed by their id attribute, saved as one element each (named itemName) under the
/// dictionary's root.
/// </summary>
public class CibaXmlDictionary_Id_Item<T> : Dictionary<int, T>, IXmlSerializable
{
    protected string itemName = "Item";

    XmlSerializer _Serializer()
    {
        return new XmlSerializer(typeof(T), new XmlRootAttribute(itemName));
    }

    public XmlSchema GetSchema() { return null; }

    public void ReadXml(XmlReader reader)
    {
        bool empty = reader.IsEmptyElement;
        reader.Read();
        if (empty)
            return;

        XmlSerializer serializer = _Serializer();
        while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
        {
            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == itemName)
            {
                // The key comes from the element's id attribute. WriteXml writes no keys, so the
                // id is only there if T's serialization puts it there, and Add throws on a
                // repeated id.
                int id = int.Parse(reader.GetAttribute("id"));
                Add(id, (T)serializer.Deserialize(reader));
            }
            else
            {
                reader.Read();
            }
        }
        // This consumes the dictionary's end tag, leaving the reader past it for the caller.
        reader.Read();
    }

    public void WriteXml(XmlWriter writer)
    {
        XmlSerializer serializer = _Serializer();
        XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
        namespaces.Add(string.Empty, string.Empty);
        foreach (T v in Values)
        {
            serializer.Serialize(writer, v, namespaces);
        }
    }
}
