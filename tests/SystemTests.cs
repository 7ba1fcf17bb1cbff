/*
 * Checks scene-wide systems: EffectsMaster clips and their AudioObj lifetimes, music by location,
 * muting from the pause menu, the static Options volumes and resolution, HUD bars, popup fading,
 * menu buttons and an emblem's rotation. Options members are reached through global:: because
 * inside this class the name Options refers to the test method.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SystemTests : Play
{
    [Fact]
    public void Effects()
    {
        int playing = Object.FindObjectsOfType<AudioObj>().Length;
        Heard();
        EffectsMaster.Instance.PlayClip(1);
        Assert.Equal("sound: Door (volume 1)", Heard().Trim());
        Run(29);
        // Each played clip adds one AudioObj, which still exists after 29 calls and is gone after
        // 31.
        Assert.Equal(playing + 1, Object.FindObjectsOfType<AudioObj>().Length);
        Run(2);
        Assert.Equal(playing, Object.FindObjectsOfType<AudioObj>().Length);

        // Indexes 9 and -1 must play nothing and add no AudioObj.
        EffectsMaster.Instance.PlayClip(9);
        EffectsMaster.Instance.PlayClip(-1);
        Assert.Equal("", Heard());
        Assert.Equal(playing, Object.FindObjectsOfType<AudioObj>().Length);
    }

    [Fact]
    public void Music()
    {
        Assert.Contains("sound: Dredger", Heard());
        Run(152);
        Assert.Contains("sound: Dredger", Heard());

        StartGame();
        Go(new Vector3(-45f, 0f, 0f));
        Heard();
        Run(152);
        Assert.Matches("sound: Wreck[AB]", Heard());
    }

    [Fact]
    public void ToggleAudio()
    {
        StartGame();
        Run(10);
        Run(1, KeyCode.Escape);
        Run(1);
        Click("Music");
        Assert.Equal("Music Off", Shown("Music"));
        float[] volumes = Object.FindObjectsOfType<AudioSource>().Select(s => s.volume).ToArray();
        // Muting music zeroes some sources but leaves others at 1. Muting SFX as well must zero
        // every source.
        Assert.Contains(0f, volumes);
        Assert.Contains(1f, volumes);
        Click("SFX");
        Assert.Equal("SFX Off", Shown("SFX"));
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(0f, s.volume));
        Click("SFX");
        Click("Music");
        Assert.Equal("SFX On", Shown("SFX"));
        Assert.Equal("Music On", Shown("Music"));
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(1f, s.volume));
    }

    [Fact]
    public void Options()
    {
        global::Options.ModVolumeMaster = 50f;
        global::Options.ModVolumeEffects = 40f;
        global::Options.ModVolumeMusic = 80f;
        global::Options.ModVolumeVoice = 30f;
        Assert.Equal(new[] { 50f, 40f, 80f, 30f }, new[] { global::Options.ModVolumeMaster, global::Options.ModVolumeEffects,
            global::Options.ModVolumeMusic, global::Options.ModVolumeVoice }.Select(v => (float)System.Math.Round(v, 3)));
        Heard();
        EffectsMaster.Instance.PlayClip(0);
        // The expected 0.2 equals 0.5 × 0.4, the master and effects settings above read as
        // fractions.
        Assert.Equal("sound: Button (volume 0.2)", Heard().Trim());
        global::Options.ChangeResolution(1280, 720, true);
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        // These members are static, so they are put back to 100 rather than left at the values set
        // above.
        global::Options.ModVolumeMaster = global::Options.ModVolumeEffects = global::Options.ModVolumeMusic = global::Options.ModVolumeVoice = 100f;
    }

    [Fact]
    public void Bars()
    {
        StartGame();
        Run(150);
        Assert.Equal("1.0", Shown("Health"));
        Assert.Equal("4.0", Shown("Bullets"));
        Assert.InRange(Find("Bullets").GetComponent<Slider>().value, 3.95f, 4.05f);
        Run(1, KeyCode.F);
        Run(5);
        // The Delay group is fully visible 5 calls after the shot and hidden again 45 calls after
        // it.
        Assert.Equal(1f, Find("Delay").GetComponent<CanvasGroup>().alpha);
        Run(40);
        Assert.Equal("3.0", Shown("Bullets"));
        Assert.Equal(0f, Find("Delay").GetComponent<CanvasGroup>().alpha);
        Go(Find("QuestPickup").transform.position);
        Charge(30, 0, 0);
        Assert.Equal("1.0", Shown("Quest"));
        Run(10);
        Assert.Equal("0.3", Shown("Mana0"));
    }

    [Fact]
    public void Popup()
    {
        StartGame();
        CanvasGroup popup = Find("Popup").GetComponent<CanvasGroup>();
        Run(1, KeyCode.F);
        Go(Find("AmmoPickup").transform.position);
        Assert.Equal("Ammo Collected", Shown("Message"));
        Assert.Equal(1f, popup.alpha);
        // The popup stays opaque for 43 calls after the ammo message and is hidden by 46.
        Run(43);
        Assert.Equal(1f, popup.alpha);
        Run(3);
        Assert.Equal(0f, popup.alpha);
    }

    [Fact]
    public void Buttons()
    {
        Heard();
        Click("Play");
        Assert.Contains("sound: Button", Heard());
        Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // With Player inactive, Start leaves the intro GUI open. It closes only once Player is
        // active again.
        Find("Player").SetActive(false);
        Click("Start");
        Assert.True(Find("IntroGui").activeSelf);
        Find("Player").SetActive(true);
        Click("Start");
        Assert.False(Find("IntroGui").activeSelf);

        Run(10);
        Run(1, KeyCode.Escape);
        Run(1);
        bool quit = false;
        // The handler is removed right after the click so it does not outlive this test.
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Click("Quit");
        Application.quitting -= quitting;
        Assert.True(quit);
        Click("Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SpinningObject()
    {
        StartGame();
        Run(10);
        Run(1, KeyCode.M);
        Run(30);
        Vector3 angles = Find("Emblem").transform.localRotation.eulerAngles;
        // Thirty calls after M, Emblem must be turned about 45 degrees about z only.
        Assert.InRange(angles.z, 43f, 47f);
        Assert.Equal(0f, angles.x + angles.y, 3);
    }
}
