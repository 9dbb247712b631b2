using UnityEngine;
using System;

/// <summary>
/// A position and Euler rotation that can be saved with a level.
/// </summary>
[Serializable]
public class SerializableTransform
{
    public Vector3 position;
    public Vector3 rotation;
}
