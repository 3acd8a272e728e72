/*
 * Tracks part production jobs, each with a state, a start time and a design, and persists the list
 * to a save file named PartProduct. The Add methods queue NoStart items built from a named special
 * design, a random special design or a random design. Refresh works only when network time is
 * available, and hands its work to a repeat executor with a 0.5 interval. That work marks
 * progressing jobs whose production time has passed as Complete and moves every complete job's
 * part into the warehouse.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using com.ciba.utility;

namespace com.ciba.player
{


[XmlTypeAttribute("PartProductItem")]
public class PartProductItem
{
	[XmlAttribute]
	public PartProductState state;
	[XmlAttribute]
	public DateTime startTime;

	[XmlElementAttribute("Design")]
	public PartDesign design;

	public PartProductItem()
	{ }
}

[XmlRoot("PartProduct")]
public class PartProductData : List<PartProductItem>
{

	const string filename = "PartProduct";

	[XmlIgnore]
	CibaRepeatExecutor _re = new CibaRepeatExecutor(true);


	public int capacity = 40;
	/// <summary>
	/// Scratch list, reused on each Refresh pass, that collects complete items first so that
	/// removing them does not disturb the index loop over this list.
	/// </summary>
	List<PartProductItem> __completeItem = new List<PartProductItem>();
	public PartProductData()
	{
	}

	public static PartProductData Load()
	{
		if(!CibaXmlFile.ExistsInSavePath(filename))
			return new PartProductData();
		else
			return CibaXmlSerialize.LoadFromSavePath<PartProductData>(filename);
	}

	public void Save()
	{
		CibaXmlSerialize.SaveToSavePath(this, filename);
	}

	public void RemoveProduct(PartProductItem item, bool save = true)
	{
		Remove(item);

		if(save){
			Save();
		}
	}

	public void RemoveProduct(PartDesign design, bool save = true)
	{
		// Matches by reference, not by design contents, and removes only the first match; Save
		// still runs when nothing was found.
		int idx = this.FindIndex((PartProductItem d)=>{
			return (object)(d.design) == (object)design;
		});
		
		if(idx >= 0){
			this.RemoveAt(idx);
		}

		if(save){
			Save();
		}
	}

	public PartProductItem AddSpecial(string specialName, bool save = true)
	{
		var item = new PartProductItem();
		item.state = PartProductState.NoStart;
		item.design = PartDesign.Create(specialName);
		Add(item);

		if(save){
			Save();
		}

		return item;
	}

	public PartProductItem AddSpecialRandom(bool save = true)
	{
		var item = new PartProductItem();
		item.state = PartProductState.NoStart;
		item.design = PartDesign.Create(PartDesignDefine.Random());
		Add (item);

		if(save){
			Save();
		}
		return item;
	}


	public PartProductItem AddRandomOrSpeicalRandom(bool save = true)
	{
		if(CibaRandom.ChooseInTwoWithPercent (PartQuality.specialRandomDesignProbPrecent))
		{
			return AddSpecialRandom(save);
		}
		else
		{
			return AddRandom(save);
		}
	}

	public PartProductItem AddRandom(bool save = true)
	{
		var item = new PartProductItem();
		item.state = PartProductState.NoStart;
		item.design = PartDesign.CreateRandom();
		Add (item);

		if(save){
			Save();
		}
		return item;
	}


	public void Refresh()
	{
		if(!CibaNetworkTime.isStateOK)
		{
			return;
		}

		_re.Update(0.5f, () => {
			var save = false;
			__completeItem.Clear();
			for(var i=0; i<Count; i++)
			{
				if(this[i].state == PartProductState.Progressing)
				{
					// The completion time is startTime plus the design's day, hour, min and sec
					// costs; a start of 10:00 with a cost of 0 days, 1 hour, 30 minutes and 0
					// seconds completes once network time passes 11:30.
					var completeTime = this[i].startTime;
					completeTime = completeTime.AddDays(this[i].design.productCost.day);
					completeTime = completeTime.AddHours(this[i].design.productCost.hour);
					completeTime = completeTime.AddMinutes(this[i].design.productCost.min);
					completeTime = completeTime.AddSeconds(this[i].design.productCost.sec);
					if(CibaNetworkTime.time > completeTime)
					{
						this[i].state = PartProductState.Complete;
						save = true;
						__completeItem.Add(this[i]);
					}
				}
				else if(this[i].state == PartProductState.Complete)
				{
					// Items already Complete from an earlier pass are collected again, so they are
					// still moved to the warehouse.
					save = true;
					__completeItem.Add(this[i]);
				}
			}
			
			// 完成品を倉庫に入れていく
			for(var i=0; i<__completeItem.Count; i++)
			{
				// This removes through VSWorldData.partProduct and saves each time, which only
				// affects this list when that is this instance.
				VSWorldData.partProduct.RemoveProduct(__completeItem[i]);
				VSWorldData.partWarehouse.AddPart(__completeItem[i].design.partData);
			}
			
			// Saves once after the pass, when any item became Complete or already was.
			if(save)
				Save();
		});
	}
}
}
