using UnityEngine;
using Xunit;

// The engine is one world: tests run one at a time, each from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest() { Engine.Reset(); }

    /// <summary>The game as the host starts it: persistent objects and the main menu.</summary>
    protected static void StartGame() { Scenes.Start(); }
}
