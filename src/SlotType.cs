using System.Xml.Serialization;
using UnityEngine;

public enum SlotLayer
{
	/// <summary>
	/// None is 4, after the four real layers. Overall shows every slot at once.
	/// </summary>
	Weapon,Module,ModuleSkill,Defence,None,Overall
}

public enum SlotShowPosition
{
	Left,Right,TopLeft,TopRight,Bottom,Inside
}
