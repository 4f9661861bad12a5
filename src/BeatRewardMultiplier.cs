using System;

/// <summary>
/// A factor a BeatReward is multiplied by.
/// </summary>
[Serializable]
public class BeatRewardMultiplier
{
    public int Multiplier = 2;
}
