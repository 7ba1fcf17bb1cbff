/*
 * Casts each spell, and fires the gun's bullet, in the game scene, then follows the spawned object
 * until it is gone. The Charge values used for each spell are the ones PlayerTests.ManaAndCast
 * pairs with that spell's name. The tests cover the travel and explosion of bullets and the push
 * spell, ignore and bolt against the ranged enemy, electrics on the dark room light, and the item
 * spell's trail.
 */
using UnityEngine;
using Xunit;

public class SpellTests : Play
{
    [Fact]
    public void Bullets()
    {
        StartGame();
        Run(1, KeyCode.W);
        Run(30);
        Run(1, KeyCode.F);
        GameObject bullet = Tagged("PlayerBullets");
        Run(10);
        Assert.True(bullet.transform.position.z > 5f);
        Heard();
        Run(15);
        // Assert.False on a Unity object passes once it has been destroyed, through
        // UnityEngine.Object's bool conversion.
        Assert.False(bullet);
        Assert.Contains("sound: Explosion", Heard());
        Assert.True(Find("Explosion"));

        Run(1, KeyCode.A);
        Charge(20, 20, 10);
        Run(1, KeyCode.F);
        GameObject push = Tagged("SpellPush");
        Run(30);
        Assert.True(push.transform.position.x < -10f);
        Run(40);
        Assert.True(push);
        Heard();
        Run(6);
        Assert.False(push);
        Assert.Contains("sound: Explosion", Heard());
    }

    [Fact]
    public void BoltAndIgnore()
    {
        StartGame();
        GameObject enemy = Find("RangedEnemy");
        // (20, 70, 40) is the Ignore charge. The player stands 27 units south of the enemy and
        // faces up before casting.
        Charge(20, 70, 40);
        Go(enemy.transform.position - new Vector3(0f, 0f, 27f));
        Run(1, KeyCode.W);
        Run(1, KeyCode.F);
        Run(20);
        Assert.True(enemy.GetComponent<EnemyCollisionListener>().IgnoreTrigger);
        Assert.False(Tagged("SpellIgnore"));
        Go(enemy.transform.position - new Vector3(0f, 0f, 10f));
        Heard();
        Run(60);
        Vector3 resting = enemy.transform.position;
        Run(60);
        // Under the ignore effect the enemy, 10 units away, moves less than 1 unit over 60 calls
        // and never shoots.
        Assert.True((enemy.transform.position - resting).magnitude < 1f);
        Assert.DoesNotContain("EnemyShoot", Heard());

        Charge(20, 20, 40);
        Run(1, KeyCode.F);
        Run(10);
        Assert.False(enemy);
        Assert.Contains("sound: Explosion", Heard());
    }

    [Fact]
    public void Electrics()
    {
        StartGame();
        GameObject light = Find("DarkRoomLight");
        Charge(70, 20, 70);
        Go(new Vector3(60f, 0f, 60f));
        Assert.False(light.activeSelf);
        Heard();
        Run(1, KeyCode.F);
        Run(1);
        Assert.True(light.activeSelf);
        Assert.Contains("sound: Lights", Heard());

        Run(30);
        Charge(70, 20, 70);
        Run(1, KeyCode.F);
        Run(1);
        // Recasting while the light is on must not leave a second SpellElectrics.
        Assert.Single(Object.FindObjectsOfType<SpellElectrics>());
        Assert.True(light.activeSelf);
        Run(290);
        Assert.True(light.activeSelf);
        Run(15);
        Assert.False(light.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<SpellElectrics>());
    }

    [Fact]
    public void FindItem()
    {
        StartGame();
        Charge(40, 40, 40);
        Go(new Vector3(50f, 0f, -25f));
        Run(1, KeyCode.F);
        SpellItem item = Object.FindObjectOfType<SpellItem>();
        Run(25);
        Transform trail = Object.FindObjectOfType<TrailObject>().transform;
        Run(5);
        Assert.True(trail.localScale.x < 1f);
        Run(20);
        Assert.False(item);
        Assert.True((item.transform.position - Find("QuestPickup").transform.position).magnitude < 6f);
        Run(40);
        Assert.False(trail);

        Charge(40, 40, 40);
        foreach (Pickup pickup in Object.FindObjectsOfType<Pickup>())
            Object.Destroy(pickup.gameObject);
        Run(1);
        Run(1, KeyCode.F);
        Run(1);
        Assert.Null(Object.FindObjectOfType<SpellItem>());
    }
}
