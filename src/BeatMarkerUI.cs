/*
 * Shows one pooled marker image bound to a single consumable koreography event. Allocate takes an
 * instance from a pool keyed by a prefab loaded from Resources, then calls Initialize to bind the
 * event and hit window and subscribe to OnConsumed. When the event is consumed, the marker turns
 * ConsumedColor and the hit window gets a scale punch. Release unsubscribes before returning the
 * object to the pool, so each Allocate should be paired with exactly one Release.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ThirdParty.DorlaTo.Utility.ObjectPooling;

public class BeatMarkerUI : FullInspector.BaseBehavior
{
    public ConsumableKoreographyEvent ConsumableKoreographyEvent { get; protected set; }
    public RectTransform RectTransform { get; protected set; }
    public RectTransform HitWindow { get; protected set; }

    public Color ConsumedColor;
    public Color DefaultColor;

    private Image _image;

    protected override void Awake()
    {
        base.Awake();

        RectTransform = GetComponent<RectTransform>();
        _image = GetComponent<Image>();
    }

    public void Initialize(BeatMarkerSettings settings)
    {
        HitWindow = settings.HitWindow;
        ConsumableKoreographyEvent = settings.ConsumableKoreographyEvent;
        // The color is reset because a reused pooled instance may still show ConsumedColor from
        // its previous event.
        _image.color = DefaultColor;

        ConsumableKoreographyEvent.OnConsumed += HandleOnConsumedEvent;
    }

    private void HandleOnConsumedEvent()
    {
        _image.color = ConsumedColor;
        // The punch adds up to 0.2 scale on each axis, lasts 0.2 seconds and uses vibrato 10.
        HitWindow.transform.DOPunchScale(Vector3.one * 0.2f, 0.2f, 10);
    }

    #region ObjectPool
    private const string TemplateLocation = "UI/BeatMarkerUI";
    private static GameObject _template;
    private static GameObject Template
    {
        get
        {
            // The prefab is loaded on first use and cached. Unity's null check reloads it if the
            // cached object was destroyed.
            if(!_template)
            {
                _template = Resources.Load<GameObject>(TemplateLocation);
            }
            return _template;
        }
    }

    public static BeatMarkerUI Allocate(BeatMarkerSettings settings)
    {
        var beatMarkerInstance = GameObjectPool.Allocate(Template).GetComponent<BeatMarkerUI>();
        beatMarkerInstance.Initialize(settings);
        return beatMarkerInstance;
    }

    public void Release()
    {
        ConsumableKoreographyEvent.OnConsumed -= HandleOnConsumedEvent;

        // The same Template key is used as in Allocate, so the instance returns to the pool it
        // came from.
        GameObjectPool.Release(Template, gameObject);
    }
    #endregion
}

public class BeatMarkerSettings
{
    public ConsumableKoreographyEvent ConsumableKoreographyEvent { get; protected set; }
    public RectTransform HitWindow { get; protected set; }

    public BeatMarkerSettings(ConsumableKoreographyEvent consumableKoreographyEvent, RectTransform hitWindow)
    {
        HitWindow = hitWindow;
        ConsumableKoreographyEvent = consumableKoreographyEvent;
    }
}
