using System.Collections.Generic;
using System.Linq;
using FullInspector;

/// <summary>
/// Useful for populating a content page with every song in the game
/// </summary>
[InspectorDropdownName("Song Database")]
public class SongDatabaseDataSource : IDataSource<IPurchaseItem>
{
    public List<IPurchaseItem> GetDataItems()
    {
        // Every song is exposed as a shop item, in catalogue order.
        return ScriptableObjectSingleton<SBB_SongDatabase>.Instance.SongList.Cast<IPurchaseItem>().ToList();
    }
}
