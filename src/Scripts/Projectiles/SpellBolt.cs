/*
 * The bolt spell projectile, which behaves exactly as BulletBase does.
 */
using UnityEngine;

public class SpellBolt : BulletBase {
    protected override void SetupVariables() {
        base.SetupVariables();
    }
}
