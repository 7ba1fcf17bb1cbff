/*
 * Plays one clip once on this object's AudioSource and destroys the object when the clip's length
 * has passed. The music flag decides which Options volume UpdateVolume reapplies later.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class AudioObj : MonoBehaviour {
	
	public virtual GameObject SetupAudioObj(AudioClip clip, float volume, bool music = false){
		GetComponent<AudioSource> ().volume = volume;
		GetComponent<AudioSource> ().PlayOneShot (clip);	
		StartCoroutine (Wait (clip.length));
        Music = music;
        // The object is returned so a caller can keep a handle to the playing sound, as
        // MusicMaster does.
        return gameObject;
	}
    bool Music;
    
	IEnumerator Wait (float length){
		yield return new WaitForSeconds (length);
		Destroy (gameObject);
	}

    public void UpdateVolume(){
        GetComponent<AudioSource> ().volume = Music ? Options.VolumeMusic : Options.VolumeEffects;
    }
    
}
