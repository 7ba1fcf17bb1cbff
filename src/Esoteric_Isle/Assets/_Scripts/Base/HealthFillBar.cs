/*
 * Copies PlayerValues.Health into the fill target every frame; the base FillBar animates toward
 * it.
 */
using UnityEngine;
using System.Collections;

public class HealthFillBar : GuiFillBar
{
	protected override IEnumerator MonitorValue()
	{
		for(;;)
		{
			SliderFillValue = PlayerValues.Health;
			
			yield return new WaitForEndOfFrame();
		}
	}
}
