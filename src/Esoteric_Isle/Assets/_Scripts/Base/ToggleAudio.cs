/*
 * Button that flips sound effects (OptionType 0) or music (1) between full and off and relabels
 * itself. It then refreshes every live AudioObj so sounds already playing take the new volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAudio : BasicButtonAction
{
	private Text ButtonText;
	[SerializeField]
	private int OptionType = -1; //0 = FX, 1 = Music
	
	protected override void ButtonOnClickAction()
	{
		if (!ButtonText)
		{
			ButtonText = GetComponentInChildren<Text>();
		}
		switch (OptionType) {
			case 0:
				// The test reads the master-scaled volume, so the state shown also depends on
				// VolumeMaster.
				Options.VolumeEffects = (Options.VolumeEffects > 0.5f)? 0 : 1;
				ButtonText.text = "SFX " + ((Options.VolumeEffects > 0.5f)? "On" : "Off");
				break;
			case 1:
				Options.VolumeMusic = (Options.VolumeMusic > 0.5f)? 0 : 1;
				ButtonText.text = "Music " + ((Options.VolumeMusic > 0.5f)? "On" : "Off");
				break;
		}
		foreach (AudioObj audio in GameObject.FindObjectsOfType<AudioObj>()) {
			audio.UpdateVolume();
		}
	}
}
