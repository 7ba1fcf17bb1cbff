/*
 * A BulletBase with its default speed, tags and lifetime unchanged.
 */
using UnityEngine;

class PlayerBullet : BulletBase {
    protected override void SetupVariables() {
        base.SetupVariables();
    }
}
