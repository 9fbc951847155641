/*
 * Checks the fade into a level, going through the loading screen when a LoadingSceneManager exists
 * and straight to the level otherwise, and checks that the pause key toggles the menu's isOpen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneChangeTests : SceneTest
{
    private static Animator Transition()
    {
        var transition = Add<SceneTransitionController>("Transition");
        return transition.transitionAnimator = transition.gameObject.AddComponent<Animator>();
    }

    [Fact]
    public void ATransitionGoesThroughTheLoadingScreenToItsTarget()
    {
        Animator animator = Transition();
        Add<LoadingSceneManager>("Loading");
        // sceneLoaded fires after Engine.Clear, once the loading screen is active, so the loader
        // it needs is added in this handler.
        SceneManager.sceneLoaded += scene =>
        {
            if (scene.name == "Loading Screen")
            {
                Add<LoadingSceneTrigger>("Loader");
            }
        };
        Engine.Step();
        Object.FindObjectOfType<SceneTransitionController>().TransitionToLevel("Cutscene2");
        Assert.True(animator.GetBool("Start"));
        Engine.Run(0.28f);
        // The default Scene has a null name, so null means no scene has loaded yet.
        Assert.Null(SceneManager.GetActiveScene().name);
        Engine.Step();
        // The loading screen loads first and records the target in LoadingData.
        Assert.Equal(("Loading Screen", "Cutscene2"), (SceneManager.GetActiveScene().name, LoadingData.sceneToLoad));
        Engine.Run(0.1f);
        Assert.Equal("Cutscene2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithoutALoadingSceneManagerTheTargetLoadsDirectly()
    {
        Transition();
        Engine.Step();
        Object.FindObjectOfType<SceneTransitionController>().TransitionToLevel("Menu");
        Engine.Run(0.3f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachPauseKeyPressTogglesThePauseMenu()
    {
        var pause = Set(Add<PauseMenuManager>("Pause"), "pauseKeyCodes", new[] { KeyCode.Escape });
        var menu = Add<Animator>("Menu");
        pause.pauseMenu = menu.gameObject;
        // Two Escape presses open the menu, then close it.
        foreach (bool open in new[] { true, false })
        {
            Input.Press(KeyCode.Escape);
            Engine.Run(0.04f);
            Input.Release(KeyCode.Escape);
            Assert.Equal(open, menu.GetBool("isOpen"));
        }
    }
}
