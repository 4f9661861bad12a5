namespace FullInspector {
    /// <summary>
    /// A graph metadata item is an arbitrary attribute that can be stored
    /// with graph metadata. When serializing userdata, you should make sure
    /// that you either derive from one of these classes or wrap your object
    /// in one of these classes. This will ensure that all metadata is properly
    /// serialized. The IGraphMetadataItemPersistent implementation will
    /// determine if an object actually needs to be saved on serialization,
    /// though.
    /// </summary>
    public interface IGraphMetadataItemPersistent {
        /// <summary>
        /// Should the object currently be serialized?
        ///
        /// If this object has not been modified, you probably want to return
        /// false here.
        /// </summary>
        bool ShouldSerialize();
    }
}
