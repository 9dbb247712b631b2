using System;

/// <summary>
/// Which of the boat's upgrade parts are fitted, by their index on the BoatVisual.
/// </summary>
[Serializable]
public class UpgradeVisual
{
    public bool[] fittedParts = new bool[0];
}
