/*
 * NotShow is -1, so the remaining states count 0, 1, 2.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

public enum PartUseState
{
	NotShow=-1,
	NoInstall,
	Installed,
	Current,
	
}
