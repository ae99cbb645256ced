/*
 * Patch states are separate bits, and ALL is 15, the OR of 1, 2, 4 and 8.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MSIPATCHSTATE {
        MSIPATCHSTATE_INVALID = 0,
        MSIPATCHSTATE_APPLIED = 1,
        MSIPATCHSTATE_SUPERSEDED = 2,
        MSIPATCHSTATE_OBSOLETED = 4,
        MSIPATCHSTATE_REGISTERED = 8,
        MSIPATCHSTATE_ALL = 15
    }

    
}
