/*
 * Migrates save data from version 1.4 to 1.5 and ignores any other source version. It renames five
 * boss entries in the VSResearch2 save. It then turns the installed driver slots of those same
 * entries in VSDriverData into extra blueprintCount on the renamed research items, and deletes the
 * old driver entries.
 */
using System.Xml;
using UnityEngine;

public class VSDataTransfer_1_5
{
	public static void Transfer(string sourceVersion)
	{
		if (sourceVersion != "1.4")
		{
			return;
		}
		Debug.Log("DataTransfer: 1.4 => 1.5");
		// Each row pairs an old item name with its new one: column 0 is searched for and column 1
		// is written.
		string[,] array = new string[,]
		{
			{ "BaseHumanBoss", "Human_Boss1" },
			{ "BaseHumanBoss2", "Human_Boss2" },
			{ "BaseHumanBoss3", "Human_Boss3" },
			{ "BaseHumanBoss4", "Human_Boss4" },
			{ "BaseHumanBoss5", "Human_Boss5" }
		};
		XmlDocument xmlDocument = null;
		// Renaming runs and is saved first, so the driver step can find research items by their
		// new names.
		if (CibaXmlFile.ExistsInSavePath("VSResearch2"))
		{
			xmlDocument = CibaXmlLoad.LoadFromSavePath("VSResearch2");
			for (int i = 0; i < array.GetLength(0); i++)
			{
				XmlElement xmlElement = (XmlElement)xmlDocument.SelectSingleNode("//Item[@name='" + array[i, 0] + "']");
				if (xmlElement != null)
				{
					xmlElement.SetAttribute("name", array[i, 1]);
				}
			}
			CibaXmlLoad.SaveToSavePath(xmlDocument, "VSResearch2");
		}
		// The driver conversion writes into the research document loaded above, so without a
		// VSResearch2 save, VSDriverData is left unchanged.
		if (CibaXmlFile.ExistsInSavePath("VSDriverData") && xmlDocument != null)
		{
			XmlDocument xmlDocument2 = CibaXmlLoad.LoadFromSavePath("VSDriverData");
			int[] array2 = new int[]
			{
				0,
				50,
				100,
				200,
				400,
				600
			};
			int[] array3 = new int[]
			{
				0,
				0,
				10,
				20,
				35,
				50
			};
			for (int j = 0; j < array.GetLength(0); j++)
			{
				XmlElement xmlElement2 = (XmlElement)xmlDocument2.SelectSingleNode("//Item[@name='" + array[j, 0] + "']");
				if (xmlElement2 != null)
				{
					foreach (XmlElement xmlElement3 in xmlElement2.ChildNodes)
					{
						string a = CibaXmlUtils.ReadAttrStr(xmlElement3, "state");
						string a2 = CibaXmlUtils.ReadAttrStr(xmlElement3, "level");
						int num10 = CibaXmlUtils.ReadAttrInt(xmlElement3, "level");
						if (a == "Installed" && a2 != string.Empty)
						{
							string s = a2.Substring(a2.Length - 1, 1);
							int num11 = int.Parse(s);
							// The last character of the level text indexes the first table, and
							// the integer level indexes the second, which is then multiplied by
							// the level. For level "3" this gives 200 + 20 * 3 = 260.
							int num12 = array2[num11] + array3[num10] * num10;
							// Looks up the research item under its new name, which the renaming
							// pass has already applied.
							XmlElement xmlElement4 = (XmlElement)xmlDocument.SelectSingleNode("//Item[@name='" + array[j, 1] + "']");
							int num13 = CibaXmlUtils.ReadAttrInt(xmlElement4, "blueprintCount");
							num13 += num12;
							xmlElement4.SetAttribute("blueprintCount", num13.ToString());
						}
					}
					// The old driver entry is removed only after all its slots have been
					// converted.
					xmlElement2.ParentNode.RemoveChild(xmlElement2);
				}
			}
			// Research is saved a second time because blueprintCount changed after the first save.
			CibaXmlLoad.SaveToSavePath(xmlDocument, "VSResearch2");
			CibaXmlLoad.SaveToSavePath(xmlDocument2, "VSDriverData");
		}
	}
}
