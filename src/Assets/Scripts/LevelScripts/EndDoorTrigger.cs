/*
 * When the player enters, shows a not-finished message if fewer than three quest items are held,
 * or loads the scene at build index 3 from three items on; leaving hides the message.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class EndDoorTrigger : OnTriggerListener 
{
	[SerializeField]
	private GameObject NotFinishedGUI;

	protected override void SetupVariables()
    {
		p_TagsToCheck = new List<string> { "Player"};

        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = true;
    }

    protected override void Enter(Collider other)
    {
		// The two branches together cover every count, so one of them always runs.
		if(PlayerValues.QuestItems < 3)
			NotFinishedGUI.SetActive (true);
		else if (PlayerValues.QuestItems >= 3)
			SceneManager.LoadScene (3);
	}

    protected override void Stay(Collider other)
    {
    }

    protected override void Exit(Collider other)
    {
		NotFinishedGUI.SetActive (false);
	}
}
