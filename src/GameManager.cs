/*
 * Declares enums for game mode, orientation, type, menu button position and resolution, all with
 * implicit values counting up from zero.
 */
using System.Xml.Serialization;
using ex2D.Detail;
using ex2D;
using UnityEngine;

public enum GameMode
{
    Simple,
    Hard,
    Quadrogon3D,
}

public enum GameOrientation
{
    Horizontal,
    Vertical,
    None
}

public enum GameType
{
    Hexagon,
    Quadrogon
}


public enum MenuButtonPosition
{
    RightTop,
    RightButtom,
    LeftTop,
    LeftButtom
}


public enum Resolutions
{
    /// <summary>
    /// Being zero, r_Other is what an unassigned Resolutions field reads as.
    /// </summary>
    r_Other,
    r_4x3,
    r_16x9,
}
