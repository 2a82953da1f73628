// Scene 2, the game: later work fills it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Game()
    {
    }
}
