public partial class DataVisualizer<T>
{
    /// <summary>
    /// Subclasses show the item; the base ignores it.
    /// </summary>
    public virtual void SetDataItem(T dataItem)
    {
    }
}
