using System;

namespace Siemens.Automation.Setup.Core
{
    /// <summary>
    /// A GUID as Windows Installer writes it: braced and upper-case.
    /// </summary>
    public class MsiGuid
    {
        private Guid m_Guid;

        /// <summary>
        /// Takes the GUID with or without braces; text that is no GUID throws FormatException.
        /// </summary>
        public MsiGuid(string guid)
        {
            m_Guid = new Guid(guid);
        }

        public Guid GetGuid()
        {
            return m_Guid;
        }

        public override string ToString()
        {
            return m_Guid.ToString("B").ToUpperInvariant();
        }
    }
}
