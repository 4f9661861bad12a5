/// <summary>
/// Event keys for beat rewards; the reward is the event's args.
/// </summary>
public static class SBB_BeatRewardEvents {
    public static string OnPreGrantReward = "OnPreGrantReward";
}
