using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core
{
    /// <summary>
    /// Represents collection of SortedItem object. Items are stored according to their Index property and also the Key is used in the collection.
    /// Allows quick search by Index and by Key, preserves order.
    /// </summary>
    /// <typeparam name="TIndex">Index data type</typeparam>
    /// <typeparam name="TKey">Key data type</typeparam>
    /// <typeparam name="TItem">Type of the item</typeparam>
    [DebuggerDisplay("{ToString()}")]
    public class SortedItems<TIndex, TKey, TItem> : MessageSender, IEnumerable<TItem> 
        where TItem: ISortableItem<TIndex, TKey>        
    {
        #region private members and default constructor
        /// <summary>
        /// Each item is held in both maps: m_KeyIndexDic maps item.Key to item.Index, and
        /// item.Index keys m_Container.
        /// </summary>
        SortedDictionary<TIndex, TItem> m_Container;
        Dictionary<TKey, TIndex> m_KeyIndexDic;

        public SortedItems() :this(null, null)
        {
        }

        #endregion
        #region public constructor
        /// <summary>
        /// Allows you to set IComparer object used in Index-dictionary and IEqualityComparer object used in key-dictionary. Null uses the default comparer.
        /// </summary>
        /// <param name="indexComparer">comparer for indexes.</param>
        /// <param name="keyComparer">comparer for keys.</param>
        public SortedItems(IComparer<TIndex> indexComparer, IEqualityComparer<TKey> keyComparer)
        {
            if (indexComparer != null)
            {
                m_Container = new SortedDictionary<TIndex, TItem>(indexComparer);
            }
            else
            {
                m_Container = new SortedDictionary<TIndex,TItem>();
            }

            if (keyComparer != null)
            {
                m_KeyIndexDic = new Dictionary<TKey, TIndex>(keyComparer);
            }
            else
            {
                m_KeyIndexDic = new Dictionary<TKey,TIndex>();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds new item to collection
        /// </summary>
        /// <param name="item">item to add</param>
        protected virtual void Add(TItem item)
        {
            // A duplicate Index throws before anything is stored. A duplicate Key throws from the
            // second Add, and the item is taken out of m_Container again.
            m_Container.Add(item.Index, item);
            try
            {
                m_KeyIndexDic.Add(item.Key, item.Index);
            }
            catch
            {
                m_Container.Remove(item.Index);
                throw;
            }
        }

        /// <summary>
        /// Uses the item's current Index and Key; entries that are absent are skipped without
        /// error.
        /// </summary>
        protected void Remove(TItem item)
        {
            m_Container.Remove(item.Index);
            m_KeyIndexDic.Remove(item.Key);
        }


        public override string ToString()
        {
            return "List of " + typeof(TItem).Name + ": " + m_Container.Count.ToString() + " Items";
        }

        #endregion
        #region public properties
        public int Count
{
            get { return m_Container.Count; }
        }

        #region Dictionary interface implementation

        public bool ContainsKey(TKey key)
        {
            return m_KeyIndexDic.ContainsKey(key);
        }

        public bool ContainsIndex(TIndex index)
        {
            return m_Container.ContainsKey(index);
        }

        /// <summary>
        /// A missing index returns default(TItem).
        /// </summary>
        public TItem GetItemByIndex(TIndex index)
        {
            TItem val = default(TItem);
            if(m_Container.ContainsKey(index) == true)
            {
                val = m_Container[index];
            }

            return val;
        }

        /// <summary>
        /// Two lookups: key to index, then index to item.
        /// </summary>
        public TItem GetItemByKey(TKey key)
        {
            TItem val = default(TItem);
            if(m_KeyIndexDic.ContainsKey(key) == true)
            {
                TIndex i = m_KeyIndexDic[key];
                val = m_Container[i];
            }
            return val;
        }

        public Dictionary<TKey, TIndex>.KeyCollection Keys
{
            get { return this.m_KeyIndexDic.Keys; }
        }

        public SortedDictionary<TIndex, TItem>.KeyCollection Indexes
{
            get { return this.m_Container.Keys; }
        }

        public SortedDictionary<TIndex, TItem>.ValueCollection Values
{
            get { return this.m_Container.Values; }
        }

        #region IEnumerable<TItem> Members

        /// <summary>
        /// Items come out in ascending Index order, as set by the index comparer.
        /// </summary>
        public IEnumerator<TItem> GetEnumerator()
{
            return this.m_Container.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
{
            return this.m_Container.Values.GetEnumerator();
        }

        #endregion

        #endregion

        public TItem this[TKey key]
{
            get { return this.GetItemByKey(key); }
        }
        #endregion
    }
}
