/*
 * Drives the player through the game scene and checks the visible results of walking, shooting and
 * reloading, switching modes, casting spells, toggling menus and dying under enemy fire. Each test
 * starts with StartGame, then alternates Run calls with assertions on transforms, PlayerValues
 * statics, shown text and the text returned by Heard.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void Walk()
    {
        StartGame();
        Transform player = Find("Player").transform, aim = Find("AimLine").transform;
        // Each tuple pairs a key with the Direction the player should report and the expected
        // AimLine local position. Every offset is 18 units along x or z.
        foreach (var (key, direction, aimAt) in new[] {
            (KeyCode.W, Direction.Up, new Vector3(0f, 0f, 18f)), (KeyCode.A, Direction.Left, new Vector3(-18f, 0f, 0f)),
            (KeyCode.S, Direction.Down, new Vector3(0f, 0f, -18f)), (KeyCode.D, Direction.Right, new Vector3(18f, 0f, 0f)) })
        {
            Vector3 from = player.position;
            Run(10, key);
            Run(30);
            // Only the direction of travel is checked. Both vectors are normalized, so the 0.01
            // tolerance accepts any distance moved along the aim axis.
            Assert.True(((player.position - from).normalized - aimAt.normalized).magnitude < 0.01f);
            Assert.Equal(direction, PlayerMovement.LastMoveDir);
            // Comparing ToString text matches the vectors only at the precision that format
            // prints.
            Assert.Equal(aimAt.ToString(), aim.localPosition.ToString());
            // The sprite texture must be named exactly like the Direction value, for example "Up"
            // after W.
            Assert.Equal(direction.ToString(), Find("Sprite").GetComponent<Renderer>().material.mainTexture.name);
        }
    }

    [Fact]
    public void Gun()
    {
        StartGame();
        Transform player = Find("Player").transform, camera = Find("Main Camera").transform;
        Run(1, KeyCode.W);
        Run(30);
        Vector3 from = player.position;
        // This Heard result is discarded; the sound check below reads only the next call.
        Heard();
        Run(1, KeyCode.F);
        Assert.Equal(3, PlayerValues.Bullets);
        Assert.Contains("sound: PlayerShoot", Heard());
        Assert.True(Find("ShootEffect"));
        Assert.NotEqual(new Vector3(0f, 50f, 0f).ToString(), camera.localPosition.ToString());
        Run(2);
        // The bullet goes +z, the way the player last walked, while the player ends more than 2
        // units back in -z.
        Assert.True(Tagged("PlayerBullets").transform.position.z > from.z + 2f);
        Assert.True(player.position.z < from.z - 2f);
        Assert.Equal("Reload", Shown("Delay"));
        Assert.Equal(1f, Find("Delay").GetComponent<CanvasGroup>().alpha);

        // One shot left 3 bullets. Three more shots 40 calls apart bring the count to 0, and the
        // next F press must make no PlayerShoot sound and leave it at 0.
        for (int shot = 0; shot < 3; shot++)
        {
            Run(40);
            Run(1, KeyCode.F);
        }
        Assert.Equal(0, PlayerValues.Bullets);
        Run(40);
        Heard();
        Run(1, KeyCode.F);
        Assert.DoesNotContain("PlayerShoot", Heard());
        Assert.Equal(0, PlayerValues.Bullets);
    }

    [Fact]
    public void Switch()
    {
        StartGame();
        Run(1, KeyCode.Space);
        Assert.Equal("Spells", Shown("Mode"));
        Run(5);
        // While Delay reads Switching, F spends no bullet. Once in spell mode, F plays MagicFire
        // and still keeps the count at 4.
        Assert.Equal("Switching", Shown("Delay"));
        Run(1, KeyCode.F);
        Assert.Equal(4, PlayerValues.Bullets);
        Run(30);
        Heard();
        Run(1, KeyCode.F);
        Assert.Equal(4, PlayerValues.Bullets);
        Assert.Contains("MagicFire", Heard());

        Run(30);
        Run(1, KeyCode.Space);
        Assert.Equal("Weapon", Shown("Mode"));
        Run(35);
        Run(1, KeyCode.F);
        Assert.Equal(3, PlayerValues.Bullets);
        Assert.DoesNotContain("MagicFire", Heard());
    }

    [Fact]
    public void ManaAndCast()
    {
        StartGame();
        // Each tuple gives the three values handed to Charge and the spell name expected in the
        // message and in a Spell-prefixed object, for example (70, 20, 70) gives SpellElectrics.
        foreach (var (left, down, right, spell) in new[] { (20, 20, 40, "Bolt"), (20, 20, 10, "Push"), (70, 20, 70, "Electrics"),
            (20, 70, 40, "Ignore"), (40, 40, 40, "Item") })
        {
            Charge(left, down, right);
            Run(1, KeyCode.F);
            Assert.Equal(spell + " Spell Casted", Shown("Message"));
            Assert.True(Find("Spell" + spell));
            // Every cast, whichever spell, must leave MagicA, MagicB and MagicC summing to 0.
            Assert.Equal(0f, PlayerValues.MagicA + PlayerValues.MagicB + PlayerValues.MagicC);
            Assert.Equal("Castburn", Shown("Delay"));
            Run(30);
        }

        // Holding LeftArrow for 150 calls must bring MagicA to about 1. Casting with only that
        // fails and still empties MagicA.
        Run(150, KeyCode.LeftArrow);
        Assert.InRange(PlayerValues.MagicA, 1f, 1.01f);
        Run(1, KeyCode.F);
        Assert.Equal("Spell Cast Failed", Shown("Message"));
        Assert.Equal(0f, PlayerValues.MagicA);
    }

    [Fact]
    public void Menus()
    {
        StartGame();
        Run(10);
        Run(1, KeyCode.M);
        Assert.True(Find("MagicGUI").activeSelf);
        Run(10);
        Run(1, KeyCode.M);
        Assert.False(Find("MagicGUI").activeSelf);
        Run(10);
        Run(1, KeyCode.Escape);
        Assert.True(Find("CloseGui").activeSelf);
        Assert.False(Find("GameGui").activeSelf);
        Run(10);
        Run(1, KeyCode.Escape);
        Assert.False(Find("CloseGui").activeSelf);
        Assert.True(Find("GameGui").activeSelf);
    }

    [Fact]
    public void HurtAndGameOver()
    {
        StartGame();
        Transform camera = Find("Main Camera").transform;
        Go(new Vector3(100f, 0f, 0f));
        Run(30);
        Assert.True(PlayerValues.Health < 1f);
        Assert.Contains("EnemyShoot", Heard());
        // The loop ends when DeathGui appears or after 900 calls. Until then health must stay
        // above 0.05, and the check below requires it to be at or below 0.05 afterwards.
        for (int frame = 0; !Find("DeathGui").activeSelf && frame < 900; frame++)
        {
            Assert.True(PlayerValues.Health > 0.05f);
            Run(1);
        }
        Assert.True(PlayerValues.Health <= 0.05f);
        Assert.False(Find("GameGui").activeSelf);
        Assert.False(Find("Player").GetComponent<PlayerMovement>().enabled);
        Assert.False(Find("Player").GetComponent<PlayerGun>().enabled);
        Run(60);
        string heard = Heard();
        // Assert.Single with a predicate requires exactly one line starting with the Death sound.
        Assert.Single(heard.Split('\n'), l => l.StartsWith("sound: Death"));
        Assert.Contains("sound: Explosion", heard);
        Assert.True(camera.rotation.eulerAngles.z > 0f);
    }
}
