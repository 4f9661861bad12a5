namespace FullInspector {
    /// <summary>
    /// This is an extension to InspectorOrderAttribute. It implements IInspectorAttributeOrder,
    /// which allows you to specify a custom order.
    /// </summary>
    public interface IInspectorAttributeOrder {
        /// <summary>
        /// A double, so an order can fall between two whole-number orders.
        /// </summary>
        double Order { get; }
    }
}
