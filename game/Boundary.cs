using System;

/// <summary>
/// The screen bounds of a touch stick. JoystickTopDown creates one and reads none of it yet.
/// </summary>
[Serializable]
public class Boundary
{
}
