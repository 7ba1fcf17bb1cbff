/*
 * Shows one short status message at a time through a CanvasGroup. Popup sets the text for the
 * given type, makes the group visible and starts a 1.5 s timer that hides it again. Instance is
 * assigned in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PopupMessage : MonoBehaviour
{
	public static PopupMessage Instance{get;private set;}
	
	float Delay = 1.5f;
	private Text PopupText;
	private CanvasGroup GroupComponent;
	
	void Start()
	{
		Instance = this;
		PopupText = GetComponentInChildren<Text>();
		GroupComponent = GetComponent<CanvasGroup>();
	}
	
	public void Popup(PopupType type)
	{
		GroupComponent.alpha = 0;
		// Stopping the previous hide timer gives each new popup its full Delay, instead of letting
		// an older timer hide it early.
		StopAllCoroutines();
		switch (type) {
			case PopupType.HealthPickup:
				PopupText.text = "Health Collected";
				break;
			case PopupType.AmmoPickup:
				PopupText.text = "Ammo Collected";
				break;
			case PopupType.QuestPickup:
				// Example: with QuestItems 2 this reads "Magus Gained: 2/3".
				PopupText.text = "Magus Gained: " + PlayerValues.QuestItems + "/3";
				break;
			case PopupType.QuestComplete:
				PopupText.text = "Magus found, return to ship";
				break;
			case PopupType.SpellFail:
				PopupText.text = "Spell Cast Failed";
				break;
			case PopupType.SpellBolt:
				PopupText.text = "Bolt Spell Casted";
				break;
			case PopupType.SpellPush:
				PopupText.text = "Push Spell Casted";
				break;
			case PopupType.SpellElectric:
				PopupText.text = "Electrics Spell Casted";
				break;
            case PopupType.SpellIgnore:
                PopupText.text = "Ignore Spell Casted";
                break;
            case PopupType.SpellItems:
                PopupText.text = "Item Spell Casted";
                break;
		}
		// Types not handled by the switch keep the previous text.
		GroupComponent.alpha = 1;
		StartCoroutine (DelayCountdown ());
	}
	
	IEnumerator DelayCountdown()
	{
		yield return new WaitForSeconds (Delay);
		GroupComponent.alpha = 0;
	}
}
