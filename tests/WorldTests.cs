/*
 * Checks the world around the player: enemy chasing, shooting and respawning, doors, room lights
 * and music, pickups and their respawn, and the end door that needs quest items. Tests place the
 * player with Go, advance with Run and read positions, active flags, PlayerValues and Heard text.
 * Spawner prefabs come from the Enemies and Pickups lists read through Field. The types are
 * written with global:: because test methods share their names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void EnemyMovement()
    {
        StartGame();
        GameObject enemy = Find("RangedEnemy");
        Vector3 start = enemy.transform.position;
        Go(start + new Vector3(0f, 0f, 40f));
        Run(60);
        // With the player 40 units north, the enemy must have moved more than 2 units that way
        // within 60 calls.
        Assert.True(enemy.transform.position.z > start.z + 2f);
        Assert.Equal(enemy.GetComponent<global::EnemyMovement>().LastMoveDir.ToString(),
            enemy.GetComponentInChildren<Renderer>().material.mainTexture.name);
        float farthest = 0f;
        // Run(1) sits in the increment clause, so the first of the 300 distance samples is taken
        // before any of these calls. The farthest sampled distance must fall between 10 and 12.
        for (int frame = 0; frame < 300; frame++, Run(1))
            farthest = System.Math.Max(farthest, (enemy.transform.position - start).magnitude);
        Assert.InRange(farthest, 10f, 12f);
    }

    [Fact]
    public void EnemyAttack()
    {
        StartGame();
        GameObject ranged = Find("RangedEnemy");
        Go(ranged.transform.position + new Vector3(0f, 0f, 40f));
        Heard();
        Run(60);
        // At 40 units the enemy stays silent. At 20 units a shot shows without any Run: the camera
        // is offset, and an EnemyBullets object and ShootEffect exist.
        Assert.DoesNotContain("EnemyShoot", Heard());
        Go(ranged.transform.position + new Vector3(0f, 0f, 20f));
        Assert.NotEqual(new Vector3(0f, 50f, 0f).ToString(), Find("Main Camera").transform.localPosition.ToString());
        Assert.True(Tagged("EnemyBullets"));
        Assert.True(Find("ShootEffect"));
        Run(40);
        Assert.Single(Heard().Split('\n'), l => l.StartsWith("sound: EnemyShoot"));

        List<GameObject> enemies = Field<List<GameObject>>(Find("EnemySpawner").GetComponent<global::EnemySpawner>(), "Enemies");
        Go(new Vector3(-20f, 0f, 0f));
        // enemies[1] spawns 20 units north of the player and deals no damage over 20 calls. At 12
        // units, one call takes exactly 0.15 health, checked to 4 decimals.
        Transform robot = Object.Instantiate(enemies[1], new Vector3(-20f, 0f, 20f), Quaternion.identity).transform;
        float health = PlayerValues.Health;
        Run(20);
        Assert.Equal(health, PlayerValues.Health);
        Go(robot.position - new Vector3(0f, 0f, 12f));
        Run(1);
        Assert.Equal(health - 0.15f, PlayerValues.Health, 4);
        Assert.Contains("sound: EnemyShoot", Heard());
    }

    [Fact]
    public void EnemyHit()
    {
        StartGame();
        GameObject enemy = Find("RangedEnemy");
        Go(enemy.transform.position - new Vector3(0f, 0f, 27f));
        Run(1, KeyCode.W);
        Heard();
        Run(1, KeyCode.F);
        Run(20);
        // One gunshot from 27 units south, facing up, must destroy the enemy within 21 calls with
        // exactly one Explosion.
        Assert.False(enemy);
        Assert.Single(Heard().Split('\n'), l => l.StartsWith("sound: Explosion"));
        Assert.True((Find("Explosion").transform.position - enemy.transform.position).magnitude < 0.01f);
    }

    [Fact]
    public void EnemySpawner()
    {
        StartGame();
        Transform spawner = Find("EnemySpawner").transform;
        Run(300);
        // No enemy spawns in 300 calls before a quest item is taken. After one is collected, none
        // exists at 230 calls but one does at 240.
        Assert.Empty(spawner.GetComponentsInChildren<EnemyBehaviour>());
        Go(Find("QuestPickup").transform.position);
        Go(Vector3.zero);
        Run(230);
        Assert.Empty(spawner.GetComponentsInChildren<EnemyBehaviour>());
        Run(10);
        EnemyBehaviour enemy = Assert.Single(spawner.GetComponentsInChildren<EnemyBehaviour>());
        Run(300);
        // The same single enemy must remain 300 calls later. After it is destroyed, a replacement
        // appears between 170 and 185 calls.
        Assert.Same(enemy, Assert.Single(spawner.GetComponentsInChildren<EnemyBehaviour>()));
        Object.Destroy(enemy.gameObject);
        Run(170);
        Assert.Empty(spawner.GetComponentsInChildren<EnemyBehaviour>());
        Run(15);
        Assert.Single(spawner.GetComponentsInChildren<EnemyBehaviour>());
    }

    [Fact]
    public void Doors()
    {
        StartGame();
        Transform door = Find("Door").transform, leaf = Find("LeftDoor").transform;
        Heard();
        Go(door.position);
        Assert.Contains("sound: Door", Heard());
        Run(30);
        // Entering the door plays Door and shrinks LeftDoor's x scale below 0.05 within 30 calls.
        // Leaving plays Door again and restores 1 within 31.
        Assert.True(leaf.localScale.x < 0.05f);
        Go(Vector3.zero);
        Assert.Contains("sound: Door", Heard());
        Run(31);
        Assert.Equal(1f, leaf.localScale.x, 2);

        Find("RangedEnemy").transform.position = door.position;
        Run(10);
        Assert.Contains("sound: Door", Heard());
        Assert.True(leaf.localScale.x < 0.8f);
    }

    [Fact]
    public void RoomLights()
    {
        StartGame();
        GameObject lit = Find("LitRoomLight"), dark = Find("DarkRoomLight");
        Heard();
        Go(new Vector3(60f, 0f, 0f));
        // The lit room turns its light on with a Lights sound. The dark room at (60, 0, 60) keeps
        // both lights off and stays silent, unlike the Electrics spell case.
        Assert.True(lit.activeSelf);
        Assert.Contains("sound: Lights", Heard());
        Go(new Vector3(60f, 0f, 60f));
        Assert.False(lit.activeSelf);
        Assert.False(dark.activeSelf);
        Assert.DoesNotContain("Lights", Heard());
    }

    [Fact]
    public void DredgerRoom()
    {
        StartGame();
        GameObject light = Find("DredgerLight");
        Assert.True(light.activeSelf);
        Assert.Contains("sound: Dredger", Heard());
        Go(new Vector3(-45f, 0f, 0f));
        Assert.False(light.activeSelf);
        Assert.Contains("sound: WreckA", Heard());
        Go(Vector3.zero);
        Assert.True(light.activeSelf);
        Assert.Contains("sound: Dredger", Heard());
    }

    [Fact]
    public void Pickups()
    {
        StartGame();
        Transform health = Find("HealthPickup").transform;
        Vector3 position = health.position;
        Run(5);
        Assert.NotEqual(position.y, health.position.y);
        Assert.True(health.rotation.eulerAngles.y > 1f);

        Heard();
        Go(health.position);
        Go(Find("AmmoPickup").transform.position);
        Assert.False(health);
        Assert.False(Find("AmmoPickup"));
        // At full health and ammo both pickups are still taken with two Pickup sounds, but the
        // values stay at 1 and 4 and no message shows.
        Assert.Equal(1f, PlayerValues.Health);
        Assert.Equal(4, PlayerValues.Bullets);
        Assert.Equal(2, Heard().Split('\n').Count(l => l.StartsWith("sound: Pickup")));
        Assert.Equal("", Shown("Message"));

        List<GameObject> prefabs = Field<List<GameObject>>(Find("PickupSpawner").GetComponent<global::PickupSpawner>(), "Pickups");
        PlayerValues.Health = 0.4f;
        Go(Object.Instantiate(prefabs[0], new Vector3(20f, 0f, 20f), Quaternion.identity).transform.position);
        Assert.Equal(0.9f, PlayerValues.Health, 4);
        Assert.Equal("Health Collected", Shown("Message"));
        Run(1, KeyCode.F);
        Go(Object.Instantiate(prefabs[1], new Vector3(20f, 0f, -20f), Quaternion.identity).transform.position);
        Assert.Equal(4, PlayerValues.Bullets);
        Assert.Equal("Ammo Collected", Shown("Message"));

        // Find runs inside the loop, so each round collects whichever QuestPickup is present. The
        // third gives the return message and QuestItems 3.
        foreach (string message in new[] { "Magus Gained: 1/3", "Magus Gained: 2/3", "Magus found, return to ship" })
        {
            Go(Find("QuestPickup").transform.position);
            Assert.Equal(message, Shown("Message"));
        }
        Assert.Equal(3, PlayerValues.QuestItems);
    }

    [Fact]
    public void PickupSpawner()
    {
        StartGame();
        Vector3 spawner = Find("PickupSpawner").transform.position;
        // SingleOrDefault returns null when nothing lies within 3 units of the spawner and throws
        // if more than one does.
        Pickup Spawned() => Object.FindObjectsOfType<Pickup>().SingleOrDefault(p => (p.transform.position - spawner).magnitude < 3f);
        Run(65);
        Go(Spawned().transform.position);
        Go(Find("QuestPickup").transform.position);
        Run(50);
        // After the first pickup is taken, a new one appears between 50 and 60 calls later. After
        // the second, it takes between 75 and 85.
        Assert.Null(Spawned());
        Run(10);
        Go(Spawned().transform.position);
        Go(Vector3.zero);
        Run(75);
        Assert.Null(Spawned());
        Run(10);
        Assert.NotNull(Spawned());
    }

    [Fact]
    public void EndDoor()
    {
        StartGame();
        Vector3 endDoor = Find("EndDoor").transform.position;
        GameObject notFinished = Find("NotFinishedGui");
        Go(Find("QuestPickup").transform.position);
        Go(Find("QuestPickup").transform.position);
        // With two of three quest items the end door shows NotFinishedGui and keeps scene 1. With
        // the third it loads scene 3, where Success plays.
        Go(endDoor);
        Run(2);
        Assert.True(notFinished.activeSelf);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Go(Vector3.zero);
        Assert.False(notFinished.activeSelf);
        Go(Find("QuestPickup").transform.position);
        Go(endDoor);
        Run(1);
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Run(2);
        Assert.Contains("sound: Success", Heard());
    }
}
