/// <summary>
/// Anything that can be bought; Id is the key its ownership is stored under.
/// </summary>
public interface IPurchaseItem
{
    string Id { get; }
    int Price { get; }
}
