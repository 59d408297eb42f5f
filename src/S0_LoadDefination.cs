/*
 * Startup task that loads the StaticDef text resource into Definations, completing at once if the
 * definitions were already parsed.
 */
using System;
using UnityEngine;

public class S0_LoadDefination : Task
{
	public S0_LoadDefination()
	{

	}
	
	public override void run ()
	{
		if(Definations.instance.inited)
		{
			this.complete();
			return;
		}
		TextAsset textAsset = Resources.Load("StaticDef", typeof(TextAsset)) as TextAsset;
		Definations.instance.setDefinationString(textAsset.text);
		this.complete();
	}
	
	
}
