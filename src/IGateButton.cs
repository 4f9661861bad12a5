/// <summary>
/// A button that stays locked until its item is owned.
/// </summary>
public interface IGateButton
{
}
