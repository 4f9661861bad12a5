using UnityEngine;

/// <summary>
/// Shows one data item of a content page.
/// </summary>
public interface IDataItemVisualizer<T>
{
    Transform Transform { get; }
    void SetDataItem(T dataItem);
}
