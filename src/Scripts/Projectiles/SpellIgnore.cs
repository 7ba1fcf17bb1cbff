/*
 * The ignore spell projectile, which inherits all of BulletBase's behaviour unchanged.
 */
using UnityEngine;

public class SpellIgnore : BulletBase
{}
