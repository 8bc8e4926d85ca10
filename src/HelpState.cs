/*
 * Bit flags for help screens, so several can be combined.
 */
using UnityEngine;

[System.Flags]
public enum HelpState
{
    None = 0,
    Main = 1 << 0,
    JoyStick_L = 1 << 1,
    JoyStick_R = 1 << 2,
    Gravity = 1 << 3,
    Finger = 1 << 4,
    Path = 1 << 5,
}
