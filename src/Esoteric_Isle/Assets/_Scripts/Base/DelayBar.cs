/*
 * Shows the bar only on frames where PlayerValues.DelayValue changed since the last frame, as
 * during PlayerGun's reload countdown, and hides it once the value stops moving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DelayBar : GuiFillBar
{
	[SerializeField]
	private CanvasGroup GroupComponent;

    public void SetText(string text)
    {
        m_TextDisplay.text = text;
    }
    
	protected override IEnumerator MonitorValue()
	{
		for(;;)
		{
			if (SliderFillValue != PlayerValues.DelayValue)
			{
				GroupComponent.alpha = 1;
				SliderFillValue = PlayerValues.DelayValue;
			}else{
				GroupComponent.alpha = 0;
			}
				
			yield return new WaitForEndOfFrame();
		}
	}
}
