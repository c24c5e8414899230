/*
 * Checks that the start-up music manager stays the only one after another scene loads and a second
 * addMusicManager is added. Also checks that a sound path with no clip plays nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AudioTests : GameTest
{
    [Fact]
    public void OneMusicManagerIsKeptAndPlaysButtonSounds()
    {
        audioManager first = audioManager.GetInstance();
        Assert.NotNull(first);
        SceneManager.LoadScene("loading");
        Run(0.1f);
        GameObject second = Make("addMusicManager", null, typeof(addMusicManager));
        Assert.Same(first, audioManager.GetInstance());
        Assert.Null(second.GetComponent<audioManager>());

        first.PlaySoundEffect("music/btnCommon");
        first.PlaySoundEffect("music/none");
        Assert.Equal(1, Played("btnCommon"));
        Assert.Single(first.GetComponent<AudioSource>().played);
    }
}
