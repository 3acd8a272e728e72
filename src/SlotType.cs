using System.Xml.Serialization;
using UnityEngine;

public enum SlotLayer
{
	/// <summary>
	/// None is 4, after the four real layers.
	/// </summary>
	Weapon,Module,ModuleSkill,Defence,None
}

public enum SlotShowPosition
{
	Left,Right,TopLeft,TopRight,Bottom,Inside
}
