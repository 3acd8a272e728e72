/*
 * Keeps a count for each PartFragmentType and reads and writes it as XML child elements. Each
 * child element carries fragmentType and count attributes and sits under whatever wrapper element
 * the serializer supplies. WriteXml emits one element per entry, named by itemName. ReadXml walks
 * the wrapper's children, parses both attributes and adds each pair.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using com.ciba.utility;

namespace com.ciba.player
{


[System.Serializable]
public class CibaXmlDictionary_PartFragmentType : Dictionary<PartFragmentType,int>, IXmlSerializable
{
    /// <summary>
    /// When false, ReadXml parses every child element whatever its name; when true, only elements
    /// whose local name equals itemName are parsed.
    /// </summary>
    protected bool checkItemName = false;
    protected string itemName = "Item";

    public CibaXmlDictionary_PartFragmentType() { }

    public XmlSchema GetSchema() { return null; }

    public void ReadXml(XmlReader reader)
    {
        // Moves off the wrapper start element to its first child; an empty wrapper has none.
        bool empty = reader.IsEmptyElement;
        reader.Read();
        if (empty)
            return;

        while (true)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (!checkItemName || (checkItemName && reader.LocalName == itemName))
                {
                    // Enum.Parse throws on a name that is not a member, and Add throws if the same
                    // fragment type appears twice in the XML.
                    var key = (PartFragmentType)Enum.Parse(typeof(PartFragmentType), reader["fragmentType"]);
                    var value = int.Parse(reader["count"]);
                    this.Add(key, value);

                    // After an item is added, the loop goes on from the next node; other nodes,
                    // such as whitespace, are passed over by the Read at the bottom.
                    if (!reader.Read())
                        break;
                    continue;
                }
            }

            // The wrapper's end element stops the loop and is consumed.
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.Read();
                break;
            }
            if (!reader.Read())
            {
                break;
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        var namespaces = new XmlSerializerNamespaces();
        namespaces.Add(String.Empty, String.Empty);
        foreach (var v in this)
        {
            writer.WriteStartElement(itemName);
            {
                writer.WriteAttributeString("fragmentType", v.Key.ToString());
                writer.WriteAttributeString("count", v.Value.ToString());
            }
            writer.WriteEndElement();
        }
    }
}

}
