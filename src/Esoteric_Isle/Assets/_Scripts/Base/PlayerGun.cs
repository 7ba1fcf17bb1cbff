/*
 * Fires player bullets while the fire key is held, with a reload countdown between shots. Each
 * shot uses one bullet, knocks the player back, shakes the screen and plays a sound and effect. It
 * then spawns a bullet two units from localPosition in the last move direction.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour
{
	public GameObject PlayerBullet;
	
	[SerializeField]
	private GameObject ShootEffect;
	
	float pushBackPower = 100f;
	
	KeyCode FireKey = KeyCode.F;

	private float ButtonDelay = 0;
	private PlayerMovement moveScript;

	void Start()
	{
		moveScript = GetComponent<PlayerMovement> ();
	}

	void Update ()
	{
		// ButtonDelay is set to 1 per shot and counts down, feeding DelayBar. The next shot is
		// allowed once it drops below 0.1, so shots come about 0.9 s apart while the key is held.
		// When idle below 0.05, it parks at -0.1.
		if( ButtonDelay < 0.1f && PlayerValues.Bullets > 0 && Input.GetKey( FireKey ) )
		{
			ScreenShake.Instance.Shake (0.5f, 0.25f);
			ButtonDelay = 1;
            PlayerValues.Bullets--;
			FireBullets();
			EffectsMaster.Instance.PlayClip((int)SoundEffectType.PlayerShoot);
			GameObject clone;
			clone = Instantiate (ShootEffect, transform.position, transform.rotation);
			clone.transform.localScale = Vector3.one;
		}else if (ButtonDelay < 0.05f)
        {
			ButtonDelay = -0.1f;
		}else if (ButtonDelay > 0)
        {
			ButtonDelay -= Time.deltaTime;
			PlayerValues.DelayDisplay.SetText("Reload");
			PlayerValues.DelayValue = ButtonDelay;
		}
	}

	void FireBullets()
	{
		moveScript.Pushback (pushBackPower);

		switch (PlayerMovement.LastMoveDir)
		{
		case Direction.Left:
			Spawn (transform.localPosition + Vector3.left * 2, new Vector3 (0,-90, 0));
			break;
		case Direction.Right:
			Spawn (transform.localPosition - Vector3.left * 2, new Vector3 (0,-270, 0));
			break;
		case Direction.Up:
			Spawn (transform.localPosition + Vector3.forward * 2, new Vector3 (0,0, 0));
			break;
		case Direction.Down:
			Spawn (transform.localPosition - Vector3.forward * 2, new Vector3 (0,-180, 0));
			break;
		}

	}
	
	void Spawn (Vector3 position, Vector3 rotation){
		Instantiate (PlayerBullet, position, Quaternion.Euler(rotation));
	}

	public void SetControlActive(bool on){
		enabled = on;
	}
}
