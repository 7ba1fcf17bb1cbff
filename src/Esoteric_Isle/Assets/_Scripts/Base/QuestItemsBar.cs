/*
 * Copies PlayerValues.QuestItems into the fill target each frame, so the base FillBar animates
 * toward the collected count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestItemsBar : GuiFillBar
{
	protected override IEnumerator MonitorValue()
	{
		for(;;)
		{
			SliderFillValue = PlayerValues.QuestItems;
			yield return new WaitForEndOfFrame();
		}
	}
}
