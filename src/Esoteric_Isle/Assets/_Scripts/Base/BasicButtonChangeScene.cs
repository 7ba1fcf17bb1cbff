/*
 * Wires a UI Button's click to one abstract action in Start. Subclasses load a scene by build
 * index, quit, play the button sound, or send a named message to another object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public abstract class BasicButtonAction : MonoBehaviour {

	void Start ()
	{
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ButtonOnClickAction);
	}

    protected abstract void ButtonOnClickAction();
}

public class BasicButtonChangeScene : BasicButtonAction
{
    [SerializeField]
    private int m_SceneBuildInt = -1;

    protected override void ButtonOnClickAction()
    {
        SceneManager.LoadScene(m_SceneBuildInt);
    }
}

class BasicButtonQuitGame:BasicButtonAction
{
    protected override void ButtonOnClickAction()
    {
        Application.Quit();
    }
}

public class BasicButtonSoundCall:BasicButtonAction
{
    protected override void ButtonOnClickAction()
    {
        EffectsMaster.Instance.PlayClip((int)SoundEffectType.Button);
    }
}

public class BasicButtonSendMessage : BasicButtonAction
{ 
    [SerializeField] GameObject m_ObjectToMessage;
    [SerializeField] string m_MessageToSend;

    protected override void ButtonOnClickAction()
    {
        // The named method is looked up by name on the target's components at click time.
        if(m_ObjectToMessage.activeInHierarchy) m_ObjectToMessage.SendMessage(m_MessageToSend);
    }
}
