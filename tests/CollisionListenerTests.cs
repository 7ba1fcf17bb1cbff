using UnityEngine;
using Xunit;

public class CollisionListenerTests : Play
{
    [Fact]
    public void CollisionListenerRules()
    {
        StartGame();
        GameObject door = Find("Door"), player = Find("Player");
        PlayerMovement.LastMoveDir = Direction.Right;
        Heard();
        Run(1, KeyCode.F);
        Run(30);
        Assert.DoesNotContain("Door", Heard());
        Assert.Equal(1f, Find("LeftDoor").transform.localScale.x);

        Scenes.Set(door.GetComponent<DoorController>(), "p_CheckEnter", false);
        player.transform.position = door.transform.position;
        Run(30);
        Assert.DoesNotContain("Door", Heard());

        GameObject endDoor = Find("EndDoor");
        Scenes.Set(endDoor.GetComponent<EndDoorTrigger>(), "p_DelayAfterCollision", true, "p_DisableCollidersAfterCollision", true);
        player.transform.position = endDoor.transform.position;
        Run(2);
        Assert.True(Find("NotFinishedGui").activeSelf);
        Assert.False(endDoor.GetComponent<SphereCollider>().enabled);
        player.transform.position = Vector3.zero;
        Run(25);
        Assert.False(endDoor.GetComponent<SphereCollider>().enabled);
        Run(5);
        Assert.True(endDoor.GetComponent<SphereCollider>().enabled);

        Scenes.Set(player.GetComponent<PlayerCollisionListener>(), "p_DelayAfterCollision", true);
        GameObject bullet = Field<GameObject>(Find("RangedEnemy").GetComponent<EnemyBehaviour>(), "m_BulletPrefab");
        Object.Instantiate(bullet, player.transform.position, Quaternion.identity);
        Run(1);
        Object.Instantiate(bullet, player.transform.position, Quaternion.identity);
        Run(1);
        Assert.Equal(0.8125f, PlayerValues.Health, 4);
    }
}
