/*
 * Checks that the loading scene's text cycles through zero to three dots and that, by the end of
 * five seconds' worth of steps, the engine has been asked for the Game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : TestGame
{
    [Fact]
    public void LoadingCyclesItsDotsEveryHalfSecondAndAsksForTheGame()
    {
        Engine.Reset();
        Engine.RegisterScene("Loading", LoadingScene.Build);
        Engine.LoadScene("Loading");
        Text text = Object.FindObjectOfType<Text>();
        List<string> seen = new List<string>();
        for (int frame = 0; frame < 10; frame++)
        {
            Engine.Step(0.25f);
            // Ten steps of 0.25 s sampled on odd frames give one sample per 0.5 s, five in all;
            // the fifth wraps from the empty state back to one dot.
            if (frame % 2 == 1)
            {
                seen.Add(text ? text.text : Engine.RequestedScene);
            }
        }
        Assert.Equal("Game", Engine.RequestedScene);
        Assert.Equal(new[] { "Loading .", "Loading ..", "Loading ...", "Loading ", "Loading ." }, seen.ToArray());
    }
}
