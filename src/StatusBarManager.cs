/*
 * Static status bar hooks with empty bodies, so every call returns without doing anything.
 */
using UnityEngine;

public static class StatusBarManager {

    public static void Show(bool isShow) {

    }

    public static void BarStyle(int style) {

    }

    public static void BarAnim(int anim) {

    }
}
