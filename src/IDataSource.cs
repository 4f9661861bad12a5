using System.Collections.Generic;

/// <summary>
/// Provides the items a content page shows.
/// </summary>
public interface IDataSource<T>
{
    List<T> GetDataItems();
}
