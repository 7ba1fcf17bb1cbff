/*
 * Base for the audio managers: Start finds the scene's AudioListener, and PlayClip spawns an
 * AudioObj prefab under it at local zero so clips sound at the listener, using VolumeMaster.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AudioMasterBase : MonoBehaviour
{
	[SerializeField]
	protected GameObject AudioObjPrefab;
	[SerializeField]
	protected List<AudioClip> Clips = new List<AudioClip>();

    protected Transform audioListenerRoot;

    private void Start()
    {
        audioListenerRoot = FindObjectOfType<AudioListener>().transform;
    }

	public virtual void PlayClip(int index)
	{
		// Out-of-range indices, negative ones included, are ignored.
		if (index < 0 || Clips.Count <= index)
		{
			return;
		}
		GameObject clone;
		clone = Instantiate(AudioObjPrefab);
		clone.transform.SetParent (audioListenerRoot);
		clone.transform.localPosition = Vector3.zero;
		clone.GetComponent<AudioObj>().SetupAudioObj(Clips[index], Options.VolumeMaster);
	}
}
