/*
 * Base for HUD slider bars. A subclass's MonitorValue coroutine writes the target into
 * SliderFillValue. FillBar moves the Slider toward it each frame, either at once or at m_FillSpeed
 * units per second, optionally speeding up while moving, and writes the formatted value to a Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public abstract class GuiFillBar : MonoBehaviour {

	[SerializeField] bool m_SetText = true;
    [SerializeField] string m_SetFormat = "0.0";
	[SerializeField] bool m_FillToValue = true;
	[SerializeField] float m_FillSpeed = 1f;
	
    Slider m_SliderComponent;
	
	[SerializeField] protected Text m_TextDisplay;

	float m_SliderFillValue;
	public float SliderFillValue {
		get {
			return m_SliderFillValue;
		} set {
			m_SliderFillValue = value;
		}
	}

	[SerializeField] bool m_IncreaseFillSpeedOverTime;

	void Start () {
        m_SliderComponent = GetComponent<Slider> ();
		StopAllCoroutines();
        StartCoroutine(MonitorValue());
        StartCoroutine (FillBar ());
	}

	void OnEnable(){
		// OnEnable runs before Start on first activation, so both stop all coroutines before
		// restarting them to avoid two copies of each loop. FillBar fetches the Slider itself for
		// the same reason.
		StopAllCoroutines();
        StartCoroutine(MonitorValue());
        StartCoroutine (FillBar ());
	}

	IEnumerator FillBar(){
		float scopeFill = 0f;
		float scopeFillSpeed = m_FillSpeed;

		while (true) {

			if (!m_SliderComponent) {
				m_SliderComponent = GetComponent<Slider> ();
			}
			m_SliderComponent.value = scopeFill;

			if (scopeFill != SliderFillValue) {
				if (!m_FillToValue) {
					scopeFill = SliderFillValue;
				} else {
					if (scopeFill < SliderFillValue) {
						// Example: speed 1 at 60 fps moves about 0.0167 per frame, so going from 0
						// to 1 takes about a second.
						scopeFill += Time.deltaTime * scopeFillSpeed;
					} else {
						scopeFill -= Time.deltaTime * scopeFillSpeed;
					}
	
					if (m_IncreaseFillSpeedOverTime) {
						scopeFillSpeed += 0.05f * Time.deltaTime;
					}
				}
			} else if (m_IncreaseFillSpeedOverTime && scopeFillSpeed != m_FillSpeed) {
				// The speed is reset only when the fill equals the target exactly.
				scopeFillSpeed = m_FillSpeed;
			}
            if(m_SetText)
            {
                m_TextDisplay.text = scopeFill.ToString(m_SetFormat);
            }
			yield return new WaitForEndOfFrame ();
		}   
	}

    protected abstract IEnumerator MonitorValue();
}
