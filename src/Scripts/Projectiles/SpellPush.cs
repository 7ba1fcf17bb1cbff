/*
 * A BulletBase that passes through enemy bullets, because its replaced tag list leaves out
 * EnemyBullets.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellPush : BulletBase
{
    protected override void SetupVariables()
    {
        base.SetupVariables();
        p_TagsToCheck = new List<string>() {
            "Floors", "Walls", "Doors", "PlayerBullets"
        };
    }
}
