/*
 * Five serializable edge-detection methods, numbered zero to four in declared order.
 */
using System;

[Serializable]
public enum EdgeDetectMode
{
    TriangleDepthNormals,
    RobertsCrossDepthNormals,
    SobelDepth,
    SobelDepthThin,
    TriangleLuminance
}
