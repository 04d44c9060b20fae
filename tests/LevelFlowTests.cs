/*
 * Runs scene lists built from Scenes helpers and checks level flow: the bootstrap passing on to
 * the first level, previous and next wrapping past the ends, restart reloading, navigation without
 * a bootstrap, completion records, and the level counter's numbering. Press holds a button down
 * for exactly one frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelFlowTests : World
{
    static int Active
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    [Fact]
    public void BootstrapLoadsFirstLevelAndButtonsWrapBothWays()
    {
        Engine.scenes.AddRange(new System.Action[] { Scenes.Bootstrap, Scenes.Level, Scenes.Level, Scenes.Level });
        SceneManager.LoadScene(0);
        Run(2);
        Assert.Equal(1, Active);
        // Previous from level 1 wraps to the last index, 3, skipping the bootstrap at 0; next from
        // 3 wraps back to 1.
        Press("PreviousScene");
        Assert.Equal(3, Active);
        Press("NextScene");
        Assert.Equal(1, Active);
        Press("NextScene");
        Assert.Equal(2, Active);
        var hero = Object.FindObjectOfType<HeroController>();
        Press("Restart");
        Assert.Equal(2, Active);
        // The reload destroyed the hero found before it.
        Assert.False(hero);
    }

    [Fact]
    public void LevelWithoutBootstrapNavigatesThroughTheControlledHero()
    {
        Engine.scenes.AddRange(new System.Action[] { () => { }, Scenes.Level, Scenes.Level });
        SceneManager.LoadScene(1);
        Run(2);
        Press("NextScene");
        Assert.Equal(2, Active);
    }

    [Fact]
    public void NextLevelRecordsGoalsOnceForEachLevelWithAFlag()
    {
        Engine.scenes.AddRange(new System.Action[] { Scenes.Bootstrap, Scenes.Level, () => new GameObject("No flag") });
        SceneManager.LoadScene(0);
        Run(3);
        Press("NextScene");
        Press("NextScene");
        Run(1);
        Object.FindObjectOfType<MoodController>().SetMood(Mood.HAPPY);
        Run(1);
        Press("NextScene");

        // Level 1 was left twice, first with no goal met, yet only one record exists, holding the
        // HAPPY pass; the flagless scene 2 adds none. Its sceneIndex is 0 although the level's
        // build index is 1.
        var record = Assert.Single(Bootstrap.instance.completionSpecs);
        Assert.Equal(0, record.sceneIndex);
        Assert.Equal(1, record.goalsAvailable);
        Assert.Equal(1, record.goalsMet);
    }

    [Fact]
    public void LevelCounterLeavesOutTutorialAndScoreScenes()
    {
        for (var i = 0; i < 12; i++)
        {
            Engine.scenes.Add(() => new GameObject("Counter").AddComponent<LevelCounter>().text = new GameObject("Text").AddComponent<TMPro.TextMeshPro>());
        }
        // Out of twelve build indices, scene 10 is numbered 2 of 2, so only two indices count as
        // levels and 10 is the second of them.
        SceneManager.LoadScene(10);
        Run(2);
        Assert.Equal("Level 2 of 2", Object.FindObjectOfType<TMPro.TextMeshPro>().text);
    }
}
