/*
 * Switches the player between gun and spells on Space. A press disables both right away, and after
 * a one second delay, shown as "Switching", the newly chosen one is enabled. A WasInGunMode value
 * of false means the gun is the active weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponControl : MonoBehaviour {
    [SerializeField] private Text StateText;

    private PlayerGun GunScript;
    private PlayerMagic MagicScript;
    private float Delay;

    private KeyCode Switch = KeyCode.Space;
    private float SWITCH_DELAY = 1f;
    private bool Switched = true,
                 WasInGunMode = true; // as this is being assigned to false on start

    private void Start() {
        GunScript = this.GetComponent<PlayerGun>();
        MagicScript = this.GetComponent<PlayerMagic>();
        GunScript.SetControlActive(true);
        MagicScript.SetControlActive(false);
        WasInGunMode = false;
        StateText.text = "Weapon";
    }

    private void Update() {
        if (Delay < 0.05f && Input.GetKey(Switch)) {
            Delay = SWITCH_DELAY;
            // Shows the mode being switched to, so switching from the gun (flag false) reads
            // "Spells".
            StateText.text = !WasInGunMode ? "Spells" : "Weapon";
            EffectsMaster.Instance.PlayClip((int)SoundEffectType.SwitchWeapon);
            Switched = false;
            WasInGunMode = !WasInGunMode;
            GunScript.SetControlActive(false);
            MagicScript.SetControlActive(false);
        }
        else if (Delay < 0.05f && !Switched) {
            // Finishes the pending switch once Delay falls below 0.05. For example, from the start
            // a press sets the flag true, and about 0.95 seconds later PlayerMagic is enabled.
            Delay = -0.1f;
            Switched = true;
            GunScript.SetControlActive(!WasInGunMode);
            MagicScript.SetControlActive(WasInGunMode);
        } else if (Delay > 0f) {
            Delay -= Time.deltaTime;
            PlayerValues.DelayDisplay.SetText("Switching");
            PlayerValues.DelayValue = this.Delay;
        }
    }
}
