/// <summary>
/// Game areas, cast to int as music clip indices, and spell kinds.
/// </summary>
public enum GameArea { Dredger, WreckA, WreckB, Success, Death }
public enum SpellTypes { Bolt, Push, Electrics, FindItem, Ignore }
