/// <summary>
/// Specifies how observable text reacts on text change
/// </summary>
public enum TextChangeStyle
{
    /// <summary>
    /// Instant is the first member, so it is this enum's default value.
    /// </summary>
    Instant, // Causes text to instantly update to new value without tweening
    Tween, // Causes text to update to new value with tweening
    TweenUnscaled, // Causes text to update to new value with unscaled tweening
    Frozen // Doesn't allow text style to be modified
};
