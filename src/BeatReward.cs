/// <summary>
/// The beat coins a session pays out: its beats times every multiplier added.
/// </summary>
public class BeatReward
{
    private readonly int _beats;
    private int _multiplier = 1;

    public BeatReward(int beats)
    {
        _beats = beats;
    }

    public int Amount { get { return _beats * _multiplier; } }
    public bool IsMultiplied { get; private set; }

    public void AddMultiplier(BeatRewardMultiplier multiplier)
    {
        _multiplier *= multiplier.Multiplier;
        IsMultiplied = true;
    }
}
