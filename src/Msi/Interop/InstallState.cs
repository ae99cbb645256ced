/*
 * Install states run from -7 to 5, with the negative values marking invalid, unknown or incomplete
 * results.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLSTATE {
        INSTALLSTATE_NOTUSED = -7,
        INSTALLSTATE_BADCONFIG = -6,
        INSTALLSTATE_INCOMPLETE = -5,
        INSTALLSTATE_SOURCEABSENT = -4,
        INSTALLSTATE_MOREDATA = -3,
        INSTALLSTATE_INVALIDARG = -2,
        INSTALLSTATE_UNKNOWN = -1,
        INSTALLSTATE_BROKEN = 0,
        INSTALLSTATE_ADVERTISED = 1,
        /// <summary>
        /// Shares 1 with ADVERTISED, so ToString or Enum.GetName on 1 cannot tell which of the two
        /// was meant.
        /// </summary>
        INSTALLSTATE_REMOVED = 1,
        INSTALLSTATE_ABSENT = 2,
        INSTALLSTATE_LOCAL = 3,
        INSTALLSTATE_SOURCE = 4,
        INSTALLSTATE_DEFAULT = 5
    }
}
