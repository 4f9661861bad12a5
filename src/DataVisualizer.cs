/*
 * Exposes the component's own transform through IDataItemVisualizer<T>, so pools can reparent
 * visualizers.
 */
using UnityEngine;

public partial class DataVisualizer<T> : MonoBehaviour, IDataItemVisualizer<T>
{
    public Transform Transform { get { return transform; } }
}
