/*
 * Lists two modes valued 1 and 2, so default(TouchRotationMode), which is 0, names neither.
 */
using System;
using ex2D;
using ex2D.Detail;
using Random = UnityEngine.Random;

public enum TouchRotationMode
{
    ByOneStep = 1,
    ByConnection = 2,
}
