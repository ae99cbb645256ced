/*
 * Stores elements in a dictionary keyed by string, by default each element's own Name compared
 * case-insensitively, and offers lookup, removal and enumeration over the stored values. Every Add
 * overload funnels into one method that applies a DuplicateBehavior and then raises ElementAdded.
 * Remove raises ElementRemoved only when a key was actually removed. A missing key in Get is
 * logged and answered with default(T) instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core {
    [DebuggerDisplay("{ToString()}")]
    public class NamedElements<T> : MessageSender, IEnumerable<T>
      where T : INamedElement  {
        #region Fields

        private Dictionary<string, T> m_Container;
        /// <summary>
        /// Name of the element type, used as the log source and in the duplicate error text.
        /// </summary>
        private string m_ElementName;

        #endregion Fields
        #region Methods

        public override string ToString()
        {
            return string.Format("{0}; Count={1}", this.GetType().Name, m_Container.Count);
        }

        #endregion Methods

        #region ProtectedElements

        /// <summary>
        /// When a derived class sets this, Add also logs each insertion, overwrite and ignored
        /// duplicate.
        /// </summary>
        protected bool p_ExtendedDebugInfo = false;

        #endregion ProtectedElements

        #region Constructors

        /// <summary>
        /// Default keys ignore case, so "Item" and "ITEM" name the same element.
        /// </summary>
        public NamedElements()
            : this(StringComparer.OrdinalIgnoreCase)
        {
        }
        /// <summary>
        /// A null comparer falls back to the dictionary default for strings, which is
        /// case-sensitive ordinal.
        /// </summary>
        public NamedElements(IEqualityComparer<string> comparer)
{
            if (comparer != null)
            {
                m_Container = new Dictionary<string, T>(comparer);
            }
            else
            {
                m_Container = new Dictionary<string, T>();
            }

            m_ElementName = typeof(T).Name;
        }

        #endregion Constructors
        #region Methods

        #region Public

        /// <summary>
        /// Empties the container without raising ElementRemoved.
        /// </summary>
        protected virtual void Clear()
        {
            m_Container.Clear();
        }

        /// <summary>
        /// A null key throws ArgumentNullException from ContainsKey; a missing key returns
        /// default(T), which is null for reference types.
        /// </summary>
        public virtual T Get(string key)
        {
            T res = default(T);
            this.SetContext("Get()");

            if (m_Container.ContainsKey(key))
            {
                res = m_Container[key];
            }
            else
            {
                RaiseLogMessage(LogMessageSeverity.Debug, "Key doesn't exist in the list: " + key, m_ElementName);
            }
            this.RestoreContext();
            return res;

        }


        #region Add

        /// <summary>
        /// ElementAdded fires in every branch that does not throw, including Preserve, where it
        /// carries the rejected value while the stored element stays.
        /// </summary>
        public virtual void Add(T value, string key, DuplicateBehavior behavior)
        {
            SetContext("Add()");

            if (m_Container.ContainsKey(key) == false)
            {
                m_Container.Add(key, value);
                if (p_ExtendedDebugInfo)
                {
                    RaiseLogMessage(LogMessageSeverity.Debug2,
                        "Added: " + value.ToString(),
                        m_ElementName);
                }
            }
            else
            {
                switch (behavior)
                {
                    case DuplicateBehavior.Overwrite:
                        T overwritten = m_Container[key];
                        // The old element is replaced through the container directly, so
                        // ElementRemoved is not raised for it.
                        m_Container.Remove(key);
                        m_Container.Add(key, value);
                        if (p_ExtendedDebugInfo)
                        {
                            RaiseLogMessage(LogMessageSeverity.Debug,
                                "Overwritten. In the list: " + overwritten.ToString() + " New one: " + value.ToString(),
                                m_ElementName);
                        }
                        break;

                    case DuplicateBehavior.Preserve:
                        if (p_ExtendedDebugInfo)
                        {
                            RaiseLogMessage(LogMessageSeverity.Debug,
                                "New element ignored. In the list: " + m_Container[key].ToString() + " New one: " + value.ToString(),
                                m_ElementName);
                        }
                        break;

                    case DuplicateBehavior.ThrowError:
                        // Throws before OnElementAdded, so no event fires and the container is
                        // unchanged.
                        throw new SetupException(
                            m_ElementName + " already exists! In the list: " + m_Container[key].ToString() + " New one: " + value.ToString());
                }
            }

            OnElementAdded(key, value);
            RestoreContext();
        }

        /// <summary>
        /// Keys the element by value.Name and throws SetupException on a duplicate.
        /// </summary>
        public virtual void Add(T value)
{
            Add(value, value.Name, DuplicateBehavior.ThrowError);
        }
        public virtual void Add(T value, DuplicateBehavior behavior)
        {
            Add(value, value.Name, behavior);
        }

        public virtual void Add(T value, string key)
        {
            Add(value, key, DuplicateBehavior.ThrowError);
        }

        #endregion Add

        /// <summary>
        /// Removes whatever is stored under item.Name, even if that is another object; an element
        /// added under a custom key is not found this way.
        /// </summary>
        public virtual bool Remove(T item)
{
            return Remove(item.Name);
        }

        public virtual bool Remove(string key)
        {
            bool res = m_Container.Remove(key);
            if (res)
	        {
                OnElementRemoved(key);
	        }
            return res;
        }

        public virtual T this[string key]
{
            get { return this.Get(key); }
        }

        /// <summary>
        /// Matches by Name only, not by element identity.
        /// </summary>
        public virtual bool Contains(T item)
{
            return m_Container.ContainsKey(item.Name);
        }

        public virtual bool Contains(string key)
        {
            return m_Container.ContainsKey(key);
        }

        public int Count
        {
            get { return m_Container.Count; }
        }
        #endregion Public

        #region EVENTS

        public delegate void ElementRemovedHandler(string key);
        public event ElementRemovedHandler ElementRemoved;
        protected virtual void OnElementRemoved(string key)
        {
            if (ElementRemoved != null)
            {
                ElementRemoved(key);
            }
        }
        public delegate void ElementAddedHandler(string key, T element);
        public event ElementAddedHandler ElementAdded;
        protected virtual void OnElementAdded(string key, T element)
        {
            if (ElementAdded != null)
            {
                ElementAdded(key, element);
            }
        }
        #endregion EVENTS

        #region EXPLICIT DICTIONARY INTERFACE IMPLEMENTATION

        /// <summary>
        /// Live views of the container that reflect later adds and removals.
        /// </summary>
        public Dictionary<string, T>.KeyCollection Keys
        {
            get { return this.m_Container.Keys; }
        }

        public Dictionary<string, T>.ValueCollection Values
        {
            get { return this.m_Container.Values; }
        }

        #region IEnumerable<T> Members

        /// <summary>
        /// Enumerates stored values, not keys; changing the collection during enumeration makes the
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this.m_Container.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
{
            return this.m_Container.Values.GetEnumerator();
        }

        #endregion
        #endregion


        #endregion Methods
    }
}
