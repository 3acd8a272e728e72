using System.Xml.Serialization;
using UnityEngine;

public enum VSTechFuncTarget
{
    DefenceType, 
    Name, 
}

public enum PartSub
{
    _Error,
    MainFrame,
    WeaponHeavy,
    WeaponLight,
    ModuleSkill,
    ShieldGen,
    ArmorLeft, ArmorRight, ArmorBack,
    ModuleNormal,
    /// <summary>
    /// __Count is 10 and counts every entry before it, including _Error at 0.
    /// </summary>
    __Count,
    /// <summary>
    /// The last sub the warehouse stores, so PartId's 10 ids cover every stored sub.
    /// </summary>
    Guard = ModuleNormal,
}

public enum PartFragmentType
{
	WeaponHeavy,
	WeaponLight,
	ModuleSkill,
	ShieldGen,
	Armor,
	ModuleNormal,
	/// <summary>
	/// __Count is 6. _MainFrame and _Error sit after it, so counting loops skip them.
	/// </summary>
	__Count = ModuleNormal + 1,
	_MainFrame,
	_Error,
}

public enum PartProductState
{
	NoStart,
	Progressing,
	Complete,
	/// <summary>
	/// A design not yet started.
	/// </summary>
	None = NoStart,
}
