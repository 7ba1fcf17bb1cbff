/*
 * A BulletBase with half the per-frame push, set before the base setup starts Move.
 */
using UnityEngine;

class EnemyBullet : BulletBase {
    protected override void SetupVariables() {
        this.p_MoveSpeed = 100f;
        base.SetupVariables();
    }
}
