/*
 * Paginates the items returned by DataSource into pages of VisualizersPerPage items. Each refresh
 * releases the previous page's pooled visualizers and allocates one visualizer per item of the
 * current group. Refreshing happens when the owner panel finishes showing, and clearing when it
 * starts hiding. Next and previous buttons wrap around at both ends and notify observers through
 * CurrentPageChanged. VisualizersPerPage, DataVisualizerPrefab and DataSource must be set before
 * Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DoozyUI;
using ThirdParty.DorlaTo.Utility.ObjectPooling;
using FullInspector;

/// <summary>
/// Visualizes the data provided through GetDataItems in IList source.
/// Used in the shop when paginating through a list of data items
/// </summary>
public abstract class ContentPage<T> : BaseBehavior, IContentPage, IObservable<IContentPageObserver>
{
    public int VisualizersPerPage { get; set; }
    public GameObject DataVisualizerPrefab { get; set; }

    [SerializeField]
    private Transform _contentHolder;
    [SerializeField]
    private UIElement _ownerPanel;
    [SerializeField]
    private UIButton _nextPageButton;
    [SerializeField]
    private UIButton _previousPageButton;

    [SerializeField]
    public IDataSource<T> DataSource { get; protected set; }

    private List<IDataItemVisualizer<T>> _dataVisualizerInstances;

    private List<List<T>> _dataGroups;
    [SerializeField]
    private bool _refreshOnAwake;
    public delegate int IndexIncrementDelegate(int currentIndex);

    event ContentPageEvent CurrentPageChanged;
    private delegate void ContentPageEvent(IContentPage contentPage);

    public List<T> CurrentGroup { get { return _dataGroups[CurrentIndex]; } }

    protected override void Awake()
    {
        base.Awake();

        CurrentIndex = new Observable<int>(0);
        _dataVisualizerInstances = new List<IDataItemVisualizer<T>>(VisualizersPerPage);

        int totalItems = DataSource.GetDataItems().Count;
        // Ten items at four per page give CeilToInt(2.5) = 3 groups.
        int groupCount = Mathf.CeilToInt((float)totalItems / VisualizersPerPage);
        _dataGroups = new List<List<T>>(groupCount);

        _dataGroups = DataSource.GetDataItems().ChunkBy(VisualizersPerPage);

        // Visualizers are built only after the panel's show animation finishes. They are returned
        // to the pool as soon as hiding starts.
        _ownerPanel.OnInAnimationsFinish.AddListener(RefreshPage);
        _ownerPanel.OnOutAnimationsStart.AddListener(ClearPage);

        _previousPageButton.OnClick.AddListener(PreviousPage);
        _nextPageButton.OnClick.AddListener(NextPage);

        if(_refreshOnAwake)
        {
            RefreshPage();
        }
    }

    public void RefreshPage()
    {
        // Clearing first returns the previous page's visualizers to the pool, so a refresh never
        // stacks two pages.
        ClearPage();

        foreach(T componentToRepresent in CurrentGroup)
        {
            IDataItemVisualizer<T> uiItemInstance = GameObjectPool.Allocate(DataVisualizerPrefab).GetComponent<IDataItemVisualizer<T>>();
            // Without a content holder, visualizers are parented to this object.
            uiItemInstance.Transform.SetParent(_contentHolder != null ? _contentHolder : transform);
            // The scale is reset after reparenting so pooled objects keep unit scale under this
            // UI.
            uiItemInstance.Transform.localScale = Vector3.one;
            _dataVisualizerInstances.Add(uiItemInstance);
            OnPageItemAdded(uiItemInstance, componentToRepresent);
        }
    }

    protected void OnPageItemAdded(IDataItemVisualizer<T> uiItem, T componentToRepresent)
    {
        uiItem.SetDataItem(componentToRepresent);
    }

    public void ClearPage()
    {
        foreach(var uiItem in _dataVisualizerInstances)
        {
            // The prefab is the pool key used in RefreshPage, so each visualizer returns to the
            // pool it came from.
            GameObjectPool.Release(DataVisualizerPrefab, uiItem.Transform.gameObject);
        }
        _dataVisualizerInstances.Clear();
    }

    public void NextPage()
    {
        IterateCurrentGroupIndex(NextIndex);

    }

    public void PreviousPage()
    {
        IterateCurrentGroupIndex(PreviousIndex);
    }

    //A controlled iterator designed to respect the bounds of our dataGroups (Looping lower bound <-> upper bound)
    private void IterateCurrentGroupIndex(IndexIncrementDelegate iterationDelegate)
    {
        //Iterate to the next or previous page by 1, looping past the last group index to 0, and going past index 0 to the  last groups index 
        CurrentIndex = Mathf.RoundToInt(Mathf.Repeat(iterationDelegate(CurrentIndex), _dataGroups.Count));
        // The index has already been wrapped. With 3 groups, previous from 0 gives Repeat(-1, 3) =
        // 2, and next from 2 gives Repeat(3, 3) = 0. RoundToInt turns the float result back into
        // an exact index.
        RefreshPage();
        // Observers are notified after the new page is built, so CurrentIndex already holds the
        // new page.
        OnCurrentPageChanged(this);
    }

    public int NextIndex(int currentIndex)
    {
        return currentIndex + 1;
    }

    public int PreviousIndex(int currentIndex)
    {
        return currentIndex - 1;
    }

    public int TotalPages { get { return _dataGroups.Count; } }
    public int CurrentIndex { get; protected set; }

    public void AddObserver(IContentPageObserver observer)
    {
        // Adding the same observer twice subscribes it twice, so it is then notified twice per
        // change.
        CurrentPageChanged += observer.OnCurrentPageChanged;
    }

    public void RemoveObserver(IContentPageObserver observer)
    {
        CurrentPageChanged -= observer.OnCurrentPageChanged;
    }

    protected virtual void OnCurrentPageChanged(IContentPage contentpage)
    {
        // The handler is copied first, so an observer removed between the null check and the call
        // cannot cause a null invocation.
        var handler = CurrentPageChanged;
        if(handler != null) handler(contentpage);
    }
}

/// <summary>
/// This closed generic subclass gives Unity a concrete component type to attach for purchase-item
/// pages.
/// </summary>
public class PurchaseItemContentPage : ContentPage<IPurchaseItem>
{
}
