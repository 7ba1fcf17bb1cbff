/*
 * Keeps the player's shared state as statics so other scripts read and write it directly: health,
 * the three mana levels, the cooldown value, bullets and quest items. It also drives the intro,
 * game, magic book, close and death screens. Start resets the statics, which otherwise keep their
 * values between scene loads. StartGame enables the five player control components. Update checks
 * health each frame, switches to the death screen once, and then handles the menu keys behind a
 * 0.2 second debounce.
 */
using UnityEngine;

public class PlayerValues : MonoBehaviour {
    public static float DelayValue; // Time until next command
    public static float Health = 1f;
    public static float MagicA, MagicB, MagicC;
    public static int Bullets = 4;
    public static int QuestItems;

    [SerializeField] private GameObject MagicGUI, CloseGui;
    [SerializeField] private Transform Camera;

    [SerializeField] private GameObject DeathGui, GameGui, IntroGui;

    private KeyCode ShowCloseGui = KeyCode.Escape,
        ShowMagicBook = KeyCode.M;

    private float MagicFillSpeedMod = 0.5f,
                  ButtonDelay = 0.2f;

    private bool Dead = false;
    public bool debugStart = true;

    private static DelayBar m_DelayDisplay;
    /// <summary>
    /// Found on first use and cached. The search runs again if the cached bar has been destroyed,
    /// because Unity then compares it equal to null.
    /// </summary>
    public static DelayBar DelayDisplay {
        get {
            if (PlayerValues.m_DelayDisplay == null)
                PlayerValues.m_DelayDisplay = FindObjectOfType<DelayBar>();
            return PlayerValues.m_DelayDisplay;
        }
    }

    private void Start() {
        Health = 1f;
        MagicA = 0f;
        MagicB = 0f;
        MagicC = 0f;
        Bullets = 4;
        QuestItems = 0;
        // When debugStart is false, the intro stays up and the controls stay as they are until
        // StartGame is called.
        if (debugStart)
            StartGame();
    }

    public void StartGame() {
        IntroGui.SetActive(false);
        GameGui.SetActive(true);
        this.GetComponent<PlayerGun>().enabled = true;
        this.GetComponent<PlayerMagic>().enabled = true;
        this.GetComponent<PlayerWeaponControl>().enabled = true;
        this.GetComponent<PlayerCollisionListener>().enabled = true;
        this.GetComponent<PlayerMovement>().enabled = true;
    }

    /// <summary>
    /// Damage is scaled by 0.75, so a power of 1 takes full health of 1 down to 0.25.
    /// </summary>
    public static void HurtPlayer(float damagePower) {
        Health -= 0.75f * damagePower;
        ScreenShake.Instance.Shake(1.5f, 0.3f);
    }

    private void GameOver() {
        EffectsMaster.Instance.PlayClip((int)SoundEffectType.Explosion);
        MusicMaster.Instance.PlayClip((int)GameArea.Death);

        this.GetComponent<PlayerGun>().enabled = false;
        this.GetComponent<PlayerMagic>().enabled = false;
        this.GetComponent<PlayerWeaponControl>().enabled = false;
        this.GetComponent<PlayerCollisionListener>().enabled = false;
        this.GetComponent<PlayerMovement>().enabled = false;

        this.Dead = true;
        this.GameGui.SetActive(false);
        this.DeathGui.SetActive(true);
    }

    private void Update() {
        // Death happens at 0.05 or below, not at zero. The Dead flag limits GameOver to one call,
        // after which the camera rolls 2 degrees per second and all key handling is skipped.
        if (Health <= 0.05f) {
            if (!Dead)
                GameOver();
            Camera.Rotate(0f, 0f, 2f * Time.deltaTime);
            return;
        }

        if (ButtonDelay < 0f && Input.GetKey(ShowMagicBook)) {
            EffectsMaster.Instance.PlayClip((int)SoundEffectType.Button);
            ButtonDelay = 0.2f;
            MagicGUI.SetActive(!MagicGUI.activeInHierarchy);
        }
        else if (ButtonDelay < 0f && Input.GetKey(ShowCloseGui)) {
            EffectsMaster.Instance.PlayClip((int)SoundEffectType.Button);
            ButtonDelay = 0.2f;
            CloseGui.SetActive(!CloseGui.activeInHierarchy);
            // Toggled together with CloseGui, so the game HUD hides while the close screen shows,
            // given that the two start in opposite states.
            GameGui.SetActive(!GameGui.activeInHierarchy);
        } else if (ButtonDelay > 0f) {
            ButtonDelay -= Time.deltaTime;
        }
    }
}
