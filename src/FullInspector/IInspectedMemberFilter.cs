using FullInspector.Internal;

namespace FullInspector {
    /// <summary>
    /// Allows you to ignore which properties or methods fullinspector processes.
    /// </summary>
    public interface IInspectedMemberFilter {
        /// <summary>
        /// Returns whether or not the given property should be added.
        /// </summary>
        bool IsInterested(InspectedProperty property);

        /// <summary>
        /// Returns whether or not the given method should be added.
        /// </summary>
        bool IsInterested(InspectedMethod method);
    }
}
