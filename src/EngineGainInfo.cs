/*
 * Reads a part's move and turn speed from its base attribute node, then adds level, star and trait
 * gains to the move speed only; Engine.Add takes the result.
 */
using System.Xml;

/// <summary>
/// The speed a part gives, from its attribute nodes.
/// </summary>
public class EngineGainInfo
{
    public float moveSpeed;
    public float rotateSpeed;

    public void Load(XmlElement e_base, XmlElement e_levelup, XmlElement e_starup, Part part)
    {
        moveSpeed = CibaXmlUtils.ReadAttrFloat(e_base, "moveSpeed", 0);
        rotateSpeed = CibaXmlUtils.ReadAttrFloat(e_base, "rotateSpeed", 0);
        if (e_levelup != null && part != null)
        {
            // Level 1 adds nothing: at level 3 with a level-up moveSpeed of 2, this adds (3 - 1) *
            // 2 = 4.
            moveSpeed += (part.level - 1) * CibaXmlUtils.ReadAttrFloat(e_levelup, "moveSpeed", 0);
            moveSpeed += part.star * CibaXmlUtils.ReadAttrFloat(e_starup, "moveSpeed", 0);
        }
        if (part != null)
        {
            moveSpeed += part.charList.GetCharGainFloat(CharType.MoveSpeedAdd);
        }
    }
}
