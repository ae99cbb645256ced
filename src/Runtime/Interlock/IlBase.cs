using System;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{

    /// <summary>
    ///   Common abstract interlock base class to provide a generic base for all interlock implementations
    /// </summary>
    public abstract class IlBase
        : MessageSender
        , IInterlock
        , INamedElement
    {
        #region Members
        private string m_Name;

        private string m_Title;
        #endregion

        #region Abstract members
        /// <summary>
        /// Returns whether the resource guarded by this interlock is currently in use.
        /// </summary>
        public abstract bool IsLocked();
        #endregion


        /// <summary>
        /// Gets a value that specifies the current transaction. Each calling IsLocked will be in the same transaction as its last execution.
        /// </summary>
        protected static Guid TransactionId
        {
            get
            {
                return m_TransactionId;
            }
        }
        private static Guid m_TransactionId = Guid.Empty;
        /// <summary>
        /// Starts a transaction. All consecutively called IsLocked Calls are within this transaction and will not be refreshed by OS.
        /// </summary>
        protected static void BeginTransaction()
        {
            // A transaction already in progress is kept, so a nested BeginTransaction joins the
            // outer one instead of starting a new one.
            if (m_TransactionId == Guid.Empty)
                m_TransactionId = Guid.NewGuid();
        }
        /// <summary>
        /// Ends a transaction. All consecutively called IsLocked Calls are in new transaction and will be refreshed by OS.
        /// </summary>
        protected static void EndTransaction()
        {
            m_TransactionId = Guid.Empty;
        }

        protected void SetName(string name)
        {
            m_Name = name;
        }

        #region Public members

        /// <summary>
        /// Gets/Sets the title of the Ilock-instance. This title can be used for GUIs or other generic representations.
        /// </summary>
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// Gets the name of the Ilock-Instance
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        #endregion
        #region Constructors
        protected IlBase()
        {
        }

        #endregion


    }
}
