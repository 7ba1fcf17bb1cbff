/*
 * Copies PlayerValues.Bullets into the fill target every frame; the base FillBar animates toward
 * it.
 */
using UnityEngine;
using System.Collections;

public class BulletBar : GuiFillBar
{
	protected override IEnumerator MonitorValue()
	{
		for(;;)
		{
			SliderFillValue = PlayerValues.Bullets;
			yield return new WaitForEndOfFrame();
		}
	}
}
