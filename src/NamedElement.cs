namespace Siemens.Automation.Setup.Core
{
    public interface INamedElement
    {
        string Name { get; }
    }

    /// <summary>
    /// Base of the elements that NamedElements keys by their name.
    /// </summary>
    public abstract class NamedElement : INamedElement
    {
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
        }

        protected void SetName(string name)
        {
            m_Name = name;
        }
    }

    /// <summary>
    /// What NamedElements does when a key is added that it holds already.
    /// </summary>
    public enum DuplicateBehavior
    {
        Overwrite,
        Preserve,
        ThrowError
    }

    public interface ISortableItem<TIndex, TKey>
    {
        TIndex Index { get; }
        TKey Key { get; }
    }

    /// <summary>
    /// The eight parts of a CVersion, in the order of its Release string.
    /// </summary>
    public enum VersionPart
    {
        Major = 0,
        Minor = 1,
        ServicePack = 2,
        Update = 3,
        Ext1 = 4,
        Ext2 = 5,
        Ext3 = 6,
        Ext4 = 7
    }
}
