using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{

    /// <summary>
    /// Implements a combined Ilock which in turn can contain several sub-locks
    /// </summary>
    public class IlCombined
        : IlBase
    {
        #region Members
        /// <summary>
        /// Sub-locks are checked in insertion order.
        /// </summary>
        private List<IInterlock> m_Items = new List<IInterlock>();
        #endregion

        #region Public members
        /// <summary>
        /// Gets a list of contained Ilock items
        /// </summary>
        public List<IInterlock> Items
        {
            get
            {
                return m_Items;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="name">name of the Ilock. Must be unique in all sub-instances.</param>
        public IlCombined(string name)
        {
            SetName(name);
        }
        #endregion

        #region IlBase Overrides
        /// <summary>
        /// IsLocked returns true, if any contained sub-lock is locked.
        /// </summary>
        /// <returns></returns>
        public override bool IsLocked()
        {
            bool retVal = false;
            // Grouping the checks in one transaction lets process interlocks share a single
            // process snapshot.
            BeginTransaction();
            try
            {

                foreach (var item in m_Items)
                {
                    if (item.IsLocked())
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            finally
            {
                EndTransaction();
            }
            return retVal;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a MSI-Mutex-lock item
        /// </summary>
        /// <returns></returns>
        public IInterlock AddItem(string title)
        {
            IInterlock item = new IlMsiMutex(title);
            m_Items.Add(item);
            return item;
        }
        /// <param name="processName"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public IInterlock AddItem(string processName, string title)
        {
            IInterlock item = new IlProcess(processName, title);
            m_Items.Add(item);
            return item;
        }

        public IInterlock AddItem(string filePath, string fileName, string title)
        {
            IInterlock item = new IlFile(filePath, fileName, title);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Gets a list of all locked objects
        /// </summary>
        /// <returns></returns>
        public List<IInterlock> GetLockedItems()
        {
            var ret = new List<IInterlock>();
            BeginTransaction();
            try
            {
                foreach (var item in m_Items)
                {
                    // An instance added twice is reported only once.
                    if (ret.Contains(item) == false)
                    {
                        if (item.IsLocked())
                        {
                            ret.Add(item);
                        }
                    }
                }
            }
            finally
            {
                EndTransaction();
            }
            return ret;
        }
        #endregion
    }

}
