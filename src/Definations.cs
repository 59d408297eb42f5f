/*
 * Parses the game's static definition XML once into a shared singleton. It builds upgrade cost
 * tables keyed by id, in-app purchase entries, and maps, each with its sub-maps.
 * setDefinationString hands each matching element to its definition class, whose constructor reads
 * attributes and builds any nested children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class MapDef
{
	public string name ;
	
	public string spriteID ;
	
	public int unlockCost ;
	
	public List<SmallMapDef> smallMapList ;
	
	public XmlNodeList list;
	public MapDef(XmlElement element)
	{
		this.smallMapList = new List<SmallMapDef>();
		
		// GetElementsByTagName matches all descendants, not just direct children, so SmallMapDef
		// elements at any depth under this map are collected.
		this.list = element.GetElementsByTagName("SmallMapDef");
				
		this.name = element.GetAttribute("name");
		this.spriteID = element.GetAttribute("spriteID");
		// GetAttribute yields an empty string for a missing attribute, so int.Parse throws if
		// unlockCost is absent or not an integer.
		this.unlockCost = int.Parse(element.GetAttribute("unlockCost"));
		
		foreach (XmlElement smallMapElement in this.list) 
		{
			SmallMapDef sDef = new SmallMapDef(smallMapElement);
			this.smallMapList.Add(sDef);
		}
	}
		
		
}

public class SmallMapDef
{
	
	public string id ;
	
	public string name ;
	
	public string spriteID ;
	public SmallMapDef(XmlElement xmlelement)
	{
		this.id = xmlelement.GetAttribute("id");
		this.name = xmlelement.GetAttribute("name");
		this.spriteID = xmlelement.GetAttribute("spriteID");
	}
}

public class LevelCostDef
{
	public int level;
	public int[] costs;
	public LevelCostDef(XmlElement element)
	{
		this.level = int.Parse(element.GetAttribute("level"));
		// A costs value of "5,10,20" becomes {5, 10, 20}; surrounding spaces are accepted by
		// int.Parse, but an empty item such as a trailing comma throws.
		string[] splitArray = element.GetAttribute("costs").Split(new char[] {','});
		this.costs = new int[splitArray.Length];
		for(int i=0;i<splitArray.Length;i++)
		{
			this.costs[i] = int.Parse(splitArray[i]);
		}
	}
}
public class UpgradeCostDef
{
	public string id ;
	public List<LevelCostDef> levelCostDefs;
	
	private XmlNodeList list;
	
	public UpgradeCostDef(XmlElement element)
	{
		this.levelCostDefs = new List<LevelCostDef>();
		this.list = element.GetElementsByTagName("LevelCost");
		this.id = element.GetAttribute("id");
		
		foreach (XmlElement costElement in this.list) 
		{
			LevelCostDef cDef = new LevelCostDef(costElement);
			this.levelCostDefs.Add(cDef);
		}
	}
}

public class IapDef
{
	public int coin;
	public float money;
	
	public IapDef(XmlElement element)
	{
		this.coin = int.Parse(element.GetAttribute("coin"));
		// float.Parse uses the current culture, so the expected decimal separator depends on the
		// device locale.
		this.money = float.Parse(element.GetAttribute("money"));
	}
}

public class Definations
{
	private static Definations _instance;
	public bool inited = false;
	public Hashtable upgradeCost = new Hashtable();
	public List<IapDef> iapList = new List<IapDef>();
	public List<MapDef> mapList = new List<MapDef>();
	public static Definations instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new Definations();	
			}
			return _instance;
		}
	}
	
	public void setDefinationString(string text)
	{
		// Only the first call parses; later calls return at once and leave the lists and table as
		// they are.
		if(this.inited)
		{
			return;
		}
		this.inited = true;
		XmlDocument doc = new XmlDocument();
		// With no resolver, external DTDs and entities referenced by the text are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(text);
		XmlNodeList list = doc.DocumentElement.GetElementsByTagName("UpgradeCost");

		foreach(XmlElement element in list)
		{
			UpgradeCostDef d = new UpgradeCostDef(element);
			// Hashtable.Add throws on a duplicate id, which stops the rest of the parse.
			this.upgradeCost.Add(d.id,d);
		}
		
		list = doc.DocumentElement.GetElementsByTagName("IapDef");

		foreach(XmlElement element in list)
		{
			IapDef d = new IapDef(element);
			this.iapList.Add(d);
		}		
		
		list = doc.DocumentElement.GetElementsByTagName("MapDef");

		foreach(XmlElement element in list)
		{
			MapDef d = new MapDef(element);
			this.mapList.Add(d);
		}
	}
	
	public UpgradeCostDef getUpgradeCostDef(string id)
	{
		// The Hashtable indexer gives null for an unknown id, so callers get null rather than an
		// exception.
		return this.upgradeCost[id] as UpgradeCostDef;
	}
}
