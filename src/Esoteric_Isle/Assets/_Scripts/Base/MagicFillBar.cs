/*
 * Tracks one of three magic values each frame: MagicType 0, 1 or 2 selects MagicA, MagicB or
 * MagicC. Any other value leaves the fill target at its last value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicFillBar : GuiFillBar
{
	[SerializeField]
	private int MagicType;
	protected override IEnumerator MonitorValue()
	{
		for(;;)
		{
			switch (MagicType) {
				case 0:
					SliderFillValue = PlayerValues.MagicA;
					break;
				case 1:
					SliderFillValue = PlayerValues.MagicB;
					break;
				case 2:
					SliderFillValue = PlayerValues.MagicC;
					break;
			}

			yield return new WaitForEndOfFrame();
		}
	}
}
