/*
 * Two serializable tweak modes: Basic is zero and Complex is one.
 */
using System;

[Serializable]
public enum TweakMode34
{
    Basic,
    Complex
}
