/// <summary>
/// The colour slots of a ColorTheme; the value is the index into its colours.
/// </summary>
public enum EThemeColors
{
    Background,
    Primary,
    Secondary,
    Accent,
    Text
}
