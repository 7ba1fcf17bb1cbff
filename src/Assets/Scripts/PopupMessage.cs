/// <summary>
/// Popup message kinds; pickups use the health, ammo and quest ones.
/// </summary>
public enum PopupType { 
	HealthPickup, 
	AmmoPickup,
	QuestPickup,
	QuestComplete,
	SpellFail,
	SpellBolt,
	SpellPush,
	SpellElectric,
	SpellIgnore,
	SpellItems
}
