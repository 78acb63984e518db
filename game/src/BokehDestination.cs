/*
 * Values start at one, and BackgroundAndForeground is three, Background one plus Foreground two.
 */
using System;

[Serializable]
public enum BokehDestination
{
    Background = 1,
    Foreground = 2,
    BackgroundAndForeground = 3
}
