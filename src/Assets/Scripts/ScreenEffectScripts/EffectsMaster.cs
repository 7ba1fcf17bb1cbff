/// <summary>
/// Sound effects, cast to int as clip indices for EffectsMaster.PlayClip.
/// </summary>
public enum SoundEffectType
{
	Button,
	Door,
	EnemyShoot,
	Explosion,
	Lights,
	MagicFire,
	Pickup,
	PlayerShoot,
	SwitchWeapon,
}
