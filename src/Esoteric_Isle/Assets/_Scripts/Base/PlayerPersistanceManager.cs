/*
 * Static game settings held only in memory: volume levels, a key binding and screen resolution.
 * Each volume has a 0-1 backing field. VolumeMusic, VolumeEffects and VolumeVoice return that
 * field times the master volume, while the Mod properties read and write the raw field on a 0-100
 * scale, so ModVolumeMusic = 50 stores 0.5.
 */
using UnityEngine;

public static class Options
{
	public struct Controls
    {
		public static KeyCode Move_Forward = KeyCode.W;
	}

	private static bool m_FullScreen = false;

	private static float m_VolumeMaster = 1.0f;

	public static float VolumeMaster
	{
		get{ return m_VolumeMaster; 
		} set{
			m_VolumeMaster = value;
		}
	}

	public static float ModVolumeMaster {
		get{
			return m_VolumeMaster * 100f;
		}
		set{
			m_VolumeMaster = value * 0.01f;
		}
	}


	private static float m_VolumeMusic = 1.0f;
	/// <summary>
	/// Getter and setter differ when master is below 1: with master 0.5, setting 1 and then reading
	/// gives 0.5.
	/// </summary>
	public static float VolumeMusic {
		get{
			return VolumeMaster * m_VolumeMusic;
		}
		set{
			m_VolumeMusic = value;
		}
	}

	public static float ModVolumeMusic {
		get{
			return m_VolumeMusic * 100f;
		}
		set{
			m_VolumeMusic = value * 0.01f;
		}
	}


	private static float m_VolumeEffects = 1.0f;
	public static float VolumeEffects
	{
		get{
			return VolumeMaster * m_VolumeEffects;
		}
		set{
			m_VolumeEffects = value;
		}
	}

	public static float ModVolumeEffects {
		get{
			return m_VolumeEffects * 100f;
		}
		set{
			m_VolumeEffects = value * 0.01f;
		}
	}


	private static float m_VolumeVoice = 1.0f;
	public static float VolumeVoice
	{
		get{
			return VolumeMaster * m_VolumeVoice;
		}
		set{
			m_VolumeVoice = value;
		}
	}

	public static float ModVolumeVoice {
		get{
			return m_VolumeVoice * 100f;
		}
		set{
			m_VolumeVoice = value * 0.01f;
		}
	}

	private static int m_ResolutionW = 800;
	private static int m_ResolutionH = 600;

	public static void ChangeResolution (int newWidth, int newHeight, bool fullscreen) {
		m_ResolutionW = newWidth;
		m_ResolutionH = newHeight;
		m_FullScreen = fullscreen;

		Screen.SetResolution (m_ResolutionW, m_ResolutionH, fullscreen);
	}
}
