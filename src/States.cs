/*
 * Lists three states numbered from 1, so default(States), which is 0, names no member.
 */
using ex2D.Detail;
using ex2D;
using UnityEngine;


enum States
{
    Paning = 1,
    Zooming = 2,
    None = 3
};
