/*
 * Moves from the menu scene (build index 0) into the game scene (index 1) and checks that W moves
 * the player only after Start closes the intro GUI.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void Start()
    {
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Click("Play");
        Run(1);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(Find("IntroGui").activeSelf);
        Assert.False(Find("Player").GetComponent<PlayerMovement>().enabled);
        Run(10, KeyCode.W);
        // With movement disabled, ten W presses leave z at exactly 0.
        Assert.Equal(0f, Find("Player").transform.position.z);

        Click("Start");
        Assert.False(Find("IntroGui").activeSelf);
        Assert.True(Find("GameGui").activeSelf);
        Run(10, KeyCode.W);
        Assert.True(Find("Player").transform.position.z > 1f);
    }
}
