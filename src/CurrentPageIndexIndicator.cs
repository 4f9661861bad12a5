using System.Collections.Generic;
using UnityEngine;
using FullInspector;
using ThirdParty.DorlaTo.Utility.ObjectPooling;

/// <summary>
/// Displays a list of objects using the _indexPrefab and uses the _selectorPrefab and
/// interface methods to highlight the current object in a list of ContentPages
/// </summary>
public class CurrentPageIndexIndicator : BaseBehavior, IContentPageObserver
{
    [SerializeField]
    private IContentPage _contentPage;
    [SerializeField]
    private GameObject _indexPrefab;
    [SerializeField]
    private GameObject _selectorPrefab;

    private GameObject _selectorInstance;
    private List<GameObject> _indexInstances = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();

        // Registers in Awake so no page change is missed before Start.
        _contentPage.AddObserver(this);
    }

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        // One index marker is created per page; the page count is fixed from here on.
        InstantiateIndexes(_contentPage.TotalPages);

        //Instantiate the selector and move it to the current index
        _selectorInstance = GameObjectPool.Allocate(_selectorPrefab);
        _selectorInstance.transform.SetParent(transform);
        _selectorInstance.transform.localScale = Vector3.one;
        // With zero pages there is no first index and this throws.
        MoveSelectorTo(_indexInstances[_contentPage.CurrentIndex].transform);
    }

    public void OnCurrentPageChanged(IContentPage contentPage)
    {
        // A change before Start is shown by Initialize, which moves the selector to the current page.
        if(_selectorInstance == null)
        {
            return;
        }

        // The page index must be below the number of markers built in Initialize.
        MoveSelectorTo(_indexInstances[contentPage.CurrentIndex].transform);
    }

    private void InstantiateIndexes(int count)
    {
        for(int i = 0; i < count; i++)
        {
            GameObject index = GameObjectPool.Allocate(_indexPrefab);
            index.transform.SetParent(transform);
            index.transform.localScale = Vector3.one;
            _indexInstances.Add(index);
        }
    }

    private void MoveSelectorTo(Transform indexTransform)
    {
        // The selector is parented under the index so it moves with the layout.
        _selectorInstance.transform.SetParent(indexTransform);
        _selectorInstance.transform.localScale = Vector3.one;
        _selectorInstance.transform.localPosition = Vector3.zero;
    }
}
