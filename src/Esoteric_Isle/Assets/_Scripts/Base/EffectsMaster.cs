/*
 * Sound-effect player reached through the static Instance, which is set in Awake. PlayClip works
 * like the base version but plays at Options.VolumeEffects, which already includes the master
 * volume.
 */
using UnityEngine;

public class EffectsMaster : AudioMasterBase
{
	public static EffectsMaster Instance{get; private set;}
	void Awake()
	{
		Instance = this;
	}

	override public void PlayClip(int index)
	{
		if (index < 0 || Clips.Count <= index)
		{
			return;
		}
		GameObject clone;
		clone = Instantiate(AudioObjPrefab);
		clone.transform.SetParent (audioListenerRoot);
		clone.transform.localPosition = Vector3.zero;
		clone.GetComponent<AudioObj>().SetupAudioObj(Clips[index], Options.VolumeEffects);
	}
}
