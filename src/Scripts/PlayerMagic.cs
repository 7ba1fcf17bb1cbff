/*
 * Casts spells for the player. Three held keys each raise one shared mana level in PlayerValues,
 * and the fire key compares the three levels against each spell's ranges. A cast sets a cooldown
 * that Update counts down and reports through PlayerValues.DelayDisplay, and every fire attempt
 * resets all three levels to zero. Cast picks the prefab, and Bolt and Push go through
 * SpawnMovingSpell, which knocks the player back through PlayerMovement and places the spell ahead
 * in the last move direction. Update runs only while SetControlActive leaves the component
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMagic : MonoBehaviour {
    /// <summary>
    /// Cooldown state: -0.1 means idle and ready, and a value of 0.1 or more blocks firing while it
    /// counts down.
    /// </summary>
    private float ComboDelay;
    [SerializeField] private GameObject BoltSpell, PushSpell, ElectricsSpell, IgnoreSpell, ItemSpell;
    [SerializeField] private GameObject ShootEffect;
    private PlayerMovement moveScript;

    public List<Spell> Spells;

    /// <summary>
    /// A spell matches when Values[0], Values[1] and Values[2] contain MagicA, MagicB and MagicC in
    /// that order, and SpellDelay becomes the cooldown after it is cast.
    /// </summary>
    public struct Spell {
        public float SpellDelay;
        public SpellTypes Type;
        public List<FloatRange> Values;

        public Spell(float delay, SpellTypes type, List<FloatRange> values) {
            this.SpellDelay = delay;
            this.Type = type;
            this.Values = values;
        }
    }
    public struct FloatRange {
        public float Min;
        public float Max;

        public FloatRange(float min, float max) {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Both bounds are exclusive, so with Min 0.1 a level of exactly 0.1 fails the test.
        /// </summary>
        public bool IsInRange(float test) {
            Debug.Log("IsInRange: checking " + test + ", " + (test > this.Min && test < this.Max));
            return (test > this.Min && test < this.Max);
        }
    }

    // Values
    private float magicFillSpeed = 0.3f;
    private float pushBackPower = 80f;

    private KeyCode
        FireKey = KeyCode.F,
        Mana1Key = KeyCode.LeftArrow,
        Mana2Key = KeyCode.DownArrow,
        Mana3Key = KeyCode.RightArrow;

    private void Start() {
        this.moveScript = GetComponent<PlayerMovement>();
        this.ComboDelay = -0.1f;

        Spells = new List<Spell>();

        // Bolt and Push share their first two ranges, so both match when MagicC lies between 0.2
        // and 0.3. For example, A 0.2, B 0.2 and C 0.45 matches Bolt only.
        Spells.Add(new Spell(0.3f, SpellTypes.Bolt,
            new List<FloatRange>() {
                new FloatRange(0.1f, 0.5f), new FloatRange(0.1f, 0.5f), new FloatRange(0.2f, 0.7f)
            })
        );
        Spells.Add(new Spell(0.3f, SpellTypes.Push,
            new List<FloatRange>() {
                new FloatRange(0.1f, 0.5f), new FloatRange(0.1f, 0.5f), new FloatRange(0f, 0.3f)
            })
        );
        Spells.Add(new Spell(0.8f, SpellTypes.Electrics,
            new List<FloatRange>() {
                new FloatRange(0.6f, 1f), new FloatRange(0.1f, 0.5f), new FloatRange(0.6f, 1f)
            })
        );
        Spells.Add(new Spell(0.8f, SpellTypes.Ignore,
            new List<FloatRange>() {
                new FloatRange(0f, 0.4f), new FloatRange(0.6f, 1f), new FloatRange(0.2f, 0.6f)
            })
        );
        Spells.Add(new Spell(0.6f, SpellTypes.FindItem,
            new List<FloatRange>() {
                new FloatRange(0.3f, 0.5f), new FloatRange(0.2f, 0.5f), new FloatRange(0.3f, 0.5f)
            })
        );
    }

    public void SetControlActive(bool on) {
        this.enabled = on;
    }

    /// <summary>
    /// Each frame it first raises the held mana levels, then does one of three things. It fires if
    /// the cooldown is under 0.1 and the fire key is held, otherwise snaps a cooldown under 0.05 to
    /// idle, otherwise counts a positive cooldown down.
    /// </summary>
    private void Update() {
        // Mana development
        if (Input.GetKey(Mana1Key) && PlayerValues.MagicA < 1f)
            PlayerValues.MagicA += Time.deltaTime * this.magicFillSpeed;

        // As with MagicA, the test against 1 comes before adding, so a level can end slightly
        // above 1. At 0.3 per second, holding a key for one second from empty gives about 0.3.
        if (Input.GetKey(Mana2Key) && PlayerValues.MagicB < 1f)
            PlayerValues.MagicB += Time.deltaTime * this.magicFillSpeed;

        if (Input.GetKey(Mana3Key) && PlayerValues.MagicC < 1f)
            PlayerValues.MagicC += Time.deltaTime * this.magicFillSpeed;

        // Attacks
        if (ComboDelay < 0.1f && Input.GetKey(FireKey)) {
            // Process stuff
            ComboDelay = 0.2f;

            // Do a spell check
            bool cast = false;
            // Every spell whose three ranges hold the current levels is cast, not only the first.
            // ComboDelay ends at the last match's SpellDelay and stays at 0.2 when none match.
            for (int i = 0; i < Spells.Count; i++) {
                List<FloatRange> spellValues = Spells[i].Values;
                if (!spellValues[0].IsInRange(PlayerValues.MagicA)) continue;
                if (!spellValues[1].IsInRange(PlayerValues.MagicB)) continue;
                if (!spellValues[2].IsInRange(PlayerValues.MagicC)) continue;
                ComboDelay = Spells[i].SpellDelay;
                Cast(Spells[i].Type);
                // One shoot effect is spawned for each spell cast, at unit scale.
                GameObject temp = Instantiate(ShootEffect, transform.position, transform.rotation);
                temp.transform.localScale = Vector3.one;
                cast = true;
            }
            if (!cast)
                PopupMessage.Instance.Popup(PopupType.SpellFail);

            // The shake and sound play on every fire attempt, whether or not a spell matched.
            ScreenShake.Instance.Shake(0.5f, 0.25f);
            EffectsMaster.Instance.PlayClip((int)SoundEffectType.MagicFire);

            PlayerValues.DelayDisplay.SetText("Castburn");
            PlayerValues.DelayValue = this.ComboDelay;
            // All three levels are cleared even after a failed attempt, so they must be built up
            // again before the next cast.
            PlayerValues.MagicA = 0f;
            PlayerValues.MagicB = 0f;
            PlayerValues.MagicC = 0f;
        } else if (ComboDelay < 0.05f) {
            // Reached only when not firing with the cooldown under 0.05, and holds it at -0.1 so
            // the next fire press is accepted.
            this.ComboDelay = -0.1f;
        } else if (ComboDelay > 0f) {
            // For example, after Bolt sets 0.3, about 0.2 seconds of frames bring it under 0.1,
            // and firing is open again.
            ComboDelay -= Time.deltaTime;

            PlayerValues.DelayDisplay.SetText("Castburn");
            PlayerValues.DelayValue = this.ComboDelay;
        }
    }

    /// <summary>
    /// Bolt and Push are thrown along the last move direction, while Electrics, FindItem and Ignore
    /// spawn at the player's own position and rotation.
    /// </summary>
    private void Cast(SpellTypes type) {
        switch(type) {
            case SpellTypes.Bolt:
                this.SpawnMovingSpell(BoltSpell);
                PopupMessage.Instance.Popup(PopupType.SpellBolt);
                break;
            case SpellTypes.Push:
                this.SpawnMovingSpell(PushSpell);
                PopupMessage.Instance.Popup(PopupType.SpellPush);
                break;
            case SpellTypes.Electrics:
                this.Spawn(ElectricsSpell, this.transform.localPosition, this.transform.localRotation.eulerAngles);
                PopupMessage.Instance.Popup(PopupType.SpellElectric);
                break;
            case SpellTypes.FindItem:
                this.Spawn(ItemSpell, this.transform.localPosition, this.transform.localRotation.eulerAngles);
                PopupMessage.Instance.Popup(PopupType.SpellItems);
                break;
            case SpellTypes.Ignore:
                this.Spawn(IgnoreSpell, this.transform.localPosition, this.transform.localRotation.eulerAngles); 
                PopupMessage.Instance.Popup(PopupType.SpellIgnore);
                break;
        }
    }

    private void SpawnMovingSpell(GameObject prefab) {
        // A recoil impulse of 80 against LastMoveDir, applied before the spell appears.
        moveScript.Pushback(pushBackPower);
        // Spawns 2 units ahead in LastMoveDir, with a yaw that turns the prefab's forward to face
        // that way (-90 faces -X, -270 faces +X, -180 faces -Z). BulletBase's Move then pushes the
        // spell along that forward.
        switch (PlayerMovement.LastMoveDir) {
            case Direction.Left:
                this.Spawn(prefab, this.transform.localPosition + Vector3.left * 2f, new Vector3(0f, -90f, 0f));
                break;
            case Direction.Right:
                this.Spawn(prefab, this.transform.localPosition - Vector3.left * 2f, new Vector3(0f, -270f, 0f));
                break;
            case Direction.Up:
                this.Spawn(prefab, this.transform.localPosition + Vector3.forward * 2f, new Vector3(0f, 0f, 0f));
                break;
            case Direction.Down:
                this.Spawn(prefab, this.transform.localPosition - Vector3.forward * 2f, new Vector3(0f, -180f, 0f));
                break;
        }
    }

    private void Spawn(GameObject prefab, Vector3 position, Vector3 rotation) {
        Instantiate(
            prefab,
            position,
            Quaternion.Euler(rotation)
        );
    }
}
