// The demo scene: later work fills it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Demo()
    {
    }
}
