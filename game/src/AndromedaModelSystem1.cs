// The hologram look that SwitchMaterial and MaterialColorChange put on a model: the AndromedaModelSystem script under the name they add it by.
using System;

[Serializable]
public class AndromedaModelSystem1 : AndromedaModelSystem
{
}
