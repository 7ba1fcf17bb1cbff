/*
 * Keeps one music track playing. When the current track object is gone, Update picks the next
 * area, and the CurrentArea setter plays that area's clip using the GameArea value as the clip
 * index, so Clips must follow the GameArea order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicMaster : AudioMasterBase {

	GameObject CurrentMusic;

	public static MusicMaster Instance{get; private set;}
	void Awake()
	{
		Instance = this;
	}

	[SerializeField] GameArea m_CurrentArea;
	public GameArea CurrentArea
	{
		set{
			Destroy(CurrentMusic);
			PlayClip((int)value);
			m_CurrentArea = value;
		}

	}

	void Update()
	{
		if(!CurrentMusic)
		{
			if (SceneManager.GetActiveScene().buildIndex == 3)
			{
				CurrentArea = GameArea.Success;
			}else if(m_CurrentArea != GameArea.Dredger)
            {
                // Integer Random.Range excludes its upper bound, so this yields GameArea 1 or 2.
                CurrentArea = (GameArea)Random.Range(1, 3);
            }
            else
            {
				CurrentArea = GameArea.Dredger;
			}
		}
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

		if (CurrentMusic) {
			Destroy(CurrentMusic);
		}
		CurrentMusic =
        clone.GetComponent<AudioObj>().SetupAudioObj(Clips[index], Options.VolumeMusic, true);
    }
}
