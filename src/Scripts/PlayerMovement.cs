using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {
    private Rigidbody PlayerRigidbody;
    private Transform PlayerTransform;
    private SpriteManager SpriteComponent;
    [SerializeField] private Transform AimLine;
    
    private KeyCode
        MoveLeft = KeyCode.A,
        MoveRight = KeyCode.D,
        MoveUp = KeyCode.W,
        MoveDown = KeyCode.S;
    
    public float MoveSpeed = 100f;
    public static Direction LastMoveDir = Direction.Left;
    public static Vector3 CurrentPosition { get; private set; }


    private float HideTicker = 2.5f;

    private void Start() {
        SpriteComponent = GetComponentInChildren<SpriteManager>();
        PlayerRigidbody = GetComponent<Rigidbody>();
        PlayerTransform = GetComponent<Transform>();
    }

    private void Update() {
        // Updated before any input is read, so readers see the position from the start of this
        // frame.
        CurrentPosition = PlayerTransform.position;

        // Left wins over Right when both are held, and Up wins over Down. The vertical check runs
        // second, so on a diagonal LastMoveDir ends as Up or Down.
        if (Input.GetKey(MoveLeft)) {
            LastMoveDir = Direction.Left;
            PlayerRigidbody.AddForce(Vector3.left * this.MoveSpeed);
            AimLine.localPosition = new Vector3(-18f, 0f, 0f);
            AimLine.localRotation = Quaternion.Euler(0f, 0f, 0f);
        } else if (Input.GetKey(MoveRight)) {
            LastMoveDir = Direction.Right;
            PlayerRigidbody.AddForce(-Vector3.left * this.MoveSpeed);
            AimLine.localPosition = new Vector3(18f, 0f, 0f);
            AimLine.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }

        if (Input.GetKey(MoveUp)) {
            LastMoveDir = Direction.Up;
            PlayerRigidbody.AddForce(Vector3.forward * this.MoveSpeed);
            AimLine.localPosition = new Vector3(0f, 0f, 18f);
            AimLine.localRotation = Quaternion.Euler(0f, 90f, 0f);
        } else if (Input.GetKey(MoveDown)) {
            LastMoveDir = Direction.Down;
            PlayerRigidbody.AddForce(-Vector3.forward * this.MoveSpeed);
            AimLine.localPosition = new Vector3(0f, 0f, -18f);
            AimLine.localRotation = Quaternion.Euler(0f, 270f, 0f);
        }

        SpriteComponent.CurrDir = LastMoveDir;
    }

    /// <summary>
    /// Uses continuous force in the default mode, with the caller choosing both direction and
    /// strength.
    /// </summary>
    public void PushPlayer(Vector3 directionToMove, float pushStrength) {
        PlayerRigidbody.AddForce(directionToMove * pushStrength);
    }
    /// <summary>
    /// A single impulse opposite LastMoveDir, which PlayerMagic uses as recoil when it casts a
    /// moving spell.
    /// </summary>
    public void Pushback(float pushStrength) {
        switch (LastMoveDir) {
            case Direction.Left:
                PlayerRigidbody.AddForce(-Vector3.left * pushStrength, ForceMode.Impulse);
                break;
            case Direction.Right:
                PlayerRigidbody.AddForce(Vector3.left * pushStrength, ForceMode.Impulse);
                break;
            case Direction.Up:
                PlayerRigidbody.AddForce(-Vector3.forward * pushStrength, ForceMode.Impulse);
                break;
            case Direction.Down:
                PlayerRigidbody.AddForce(Vector3.forward * pushStrength, ForceMode.Impulse);
                break;
        }
    }
}
