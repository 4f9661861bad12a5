// Stand-in for the inspector plug-in (FullInspector): only the members the game calls, written from its callers. The
// inspector's drawing is left out; the attributes only mark members (the start presses [InspectorButton] methods).
using System;
using UnityEngine;

namespace FullInspector
{
    /// <summary>
    /// A MonoBehaviour the inspector draws; at run time only its Awake is left.
    /// </summary>
    public class BaseBehavior : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    /// <summary>
    /// Shows a method as a button in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InspectorButtonAttribute : Attribute
    {
    }

    /// <summary>
    /// Draws a header above a field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class InspectorHeaderAttribute : Attribute
    {
        public readonly string Header;

        public InspectorHeaderAttribute(string header)
        {
            Header = header;
        }
    }

    /// <summary>
    /// The name a type is listed under in the inspector's type dropdown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public sealed class InspectorDropdownNameAttribute : Attribute
    {
        public readonly string DisplayName;

        public InspectorDropdownNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }
    }
}

namespace FullInspector.Internal
{
    /// <summary>
    /// A property the inspector shows.
    /// </summary>
    public class InspectedProperty
    {
    }

    /// <summary>
    /// A method the inspector shows.
    /// </summary>
    public class InspectedMethod
    {
    }
}
